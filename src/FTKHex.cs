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
}
