using System.Collections.Generic;
using GridEditor;
using UnityEngine;

/// <summary>
/// The towns' shops and the lights of the town windows.
/// </summary>
public class TownManager : MonoBehaviour
{
    public enum ShopType
    {
        All,
    }

    public List<Light> m_TownLights = new List<Light>();

    public void SetTownLight(float _intensity)
    {
        foreach (Light light in m_TownLights)
        {
            light.intensity = _intensity;
        }
    }

    public List<FTK_itembase.ID> GetSimpleArmorItems(FTK_progressionTier.ID _tier)
    {
        throw new System.NotImplementedException();
    }

    public void CreateShopInventory(int _count, ShopType _shop, MiniHexInfo _poi, bool _stock = true, bool _sync = false, bool _refresh = false)
    {
    }
}
