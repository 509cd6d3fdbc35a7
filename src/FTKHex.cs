using UnityEngine;

/// <summary>
/// The board's hex grid and the effects placed on its hexes.
/// </summary>
public class FTKHex : MonoBehaviour
{
    public GameObject m_BrokenSanctum;
    public GameObject m_BrokenSanctumGrand;
    public System.Collections.Generic.Dictionary<MiniHexStoneHero.StoneHeroType, Material> m_StoneHeroMaterials = new System.Collections.Generic.Dictionary<MiniHexStoneHero.StoneHeroType, Material>();

    private static FTKHex gFTKHex = null;
    public static FTKHex Instance
    {
        get
        {
            if (gFTKHex == null)
            {
                gFTKHex = UnityEngine.Object.FindObjectOfType<FTKHex>();
            }
            return gFTKHex;
        }
    }

    public GameObject m_FxQuestLock;
    public GameObject m_FxPoiActive;

    /// <summary>
    /// A random hex between _minDist and _maxDist of the nearest living character. _emptyPOI asks for a hex
    /// with no point of interest and nobody on it, _allowWater lets water in, _onlyRevealed keeps to revealed
    /// hexes, _canTravel to hexes a character may travel, _noPlayers to hexes with nobody on them; _realm
    /// None takes any realm; hexes in _exclude are left out. Null when none fits.
    /// </summary>
    public HexLand GetRandomHexNearPlayers(float _maxDist, float _minDist, bool _emptyPOI, bool _allowWater, bool _onlyRevealed, bool _canTravel, bool _noPlayers, GridEditor.FTK_realm.ID _realm, System.Collections.Generic.List<HexLand> _exclude)
    {
        System.Collections.Generic.List<HexLand> options = new System.Collections.Generic.List<HexLand>();
        foreach (HexLand hex in FindObjectsOfType<HexLand>())
        {
            if ((_emptyPOI && (hex.m_POI != null || hex.m_PlayersInHex.Count > 0)) || (!_allowWater && hex.IsWater()) || (_onlyRevealed && !hex.m_IsRevealed)
                || (_canTravel && !hex.CanTravel()) || (_noPlayers && hex.m_PlayersInHex.Count > 0)
                || (_realm != GridEditor.FTK_realm.ID.None && hex.GetRealm() != _realm) || (_exclude != null && _exclude.Contains(hex)))
            {
                continue;
            }
            float nearest = float.PositiveInfinity;
            foreach (CharacterOverworld cow in FTKHub.Instance.m_CharacterOverworlds)
            {
                if (!cow.m_WaitForRespawn)
                {
                    nearest = Mathf.Min(nearest, Vector3.Distance(cow.transform.position, hex.transform.position));
                }
            }
            if (nearest >= _minDist && nearest <= _maxDist)
            {
                options.Add(hex);
            }
        }
        return options.Count > 0 ? options[Random.Range(0, options.Count)] : null;
    }

    /// <summary>
    /// A random land hex a character may travel, with no point of interest and nobody on it; null when none is left.
    /// </summary>
    public HexLand GetRandomAllLandHex()
    {
        return GetRandomHexNearPlayers(float.PositiveInfinity, 0.0f, true, false, false, true, false, GridEditor.FTK_realm.ID.None, null);
    }
}
