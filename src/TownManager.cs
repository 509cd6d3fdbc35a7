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
    public FTK_itembase.ID[] m_PortStaples = new FTK_itembase.ID[0];
    public Dictionary<FTK_progressionTier.ID, FTK_itembase.ID[]> m_SimpleArmor = new Dictionary<FTK_progressionTier.ID, FTK_itembase.ID[]>();

    public void SetTownLight(float _intensity)
    {
        foreach (Light light in m_TownLights)
        {
            light.intensity = _intensity;
        }
    }

    /// <summary>
    /// A new game's markets and side quests: every town fills its market and its quest list, every utility that
    /// sells fills its stock.
    /// </summary>
    public void InitializeShops()
    {
        foreach (MiniHexInfo poi in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Town))
        {
            MiniHexTown town = (MiniHexTown)poi;
            if (!town.m_IsDeserializing)
            {
                town.UpdateMarketItems();
                town.UpdateSideQuest();
            }
        }
        foreach (MiniHexInfo poi in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Utility))
        {
            if (!poi.m_IsDeserializing)
            {
                ((MiniHexUtility)poi).PopulateShopItems();
            }
        }
    }

    /// <summary>
    /// At a new round each town's market gets one more of each item below its stock.
    /// </summary>
    public void RestockTowns()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            return;
        }
        foreach (MiniHexInfo poi in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Town))
        {
            poi.RPCAllSelf("RestockItemsRPC");
        }
    }

    public List<FTK_itembase.ID> GetSimpleArmorItems(FTK_progressionTier.ID _tier)
    {
        FTK_itembase.ID[] items;
        return m_SimpleArmor.TryGetValue(_tier, out items) ? new List<FTK_itembase.ID>(items) : new List<FTK_itembase.ID>();
    }

    /// <summary>
    /// Adds _count items of the shop's kind, not yet in the location's market, each with its shop stock.
    /// </summary>
    public void CreateShopInventory(int _count, ShopType _shop, MiniHexInfo _poi, bool _stock = true, bool _sync = false, bool _refresh = false)
    {
        List<FTK_itembase.ID> pool = new List<FTK_itembase.ID>();
        foreach (FTK_itembase item in FTK_itemsDB.GetDB().m_Array)
        {
            FTK_itembase.ID id = (FTK_itembase.ID)FTK_itemsDB.GetDB().GetIntFromID(item.m_ID);
            if (!item.m_IsBoat && item._goldValue > 0 && !FTK_itembase.IsPipeItem(id) && !_poi.m_ShopItemStock.ContainsKey(id))
            {
                pool.Add(id);
            }
        }
        for (int i = 0; i < _count && pool.Count > 0; ++i)
        {
            FTK_itembase.ID id = pool[Random.Range(0, pool.Count)];
            pool.Remove(id);
            AddStock(_poi, id, _stock);
        }
        if (_sync)
        {
            _poi.SyncShopStock();
        }
    }

    public void CreateSpecificInventory(MiniHexInfo _poi, FTK_itembase.ID[] _items)
    {
        foreach (FTK_itembase.ID id in _items)
        {
            AddStock(_poi, id, true);
        }
    }

    static void AddStock(MiniHexInfo _poi, FTK_itembase.ID _item, bool _stock)
    {
        int count = _stock ? FTK_itemsDB.GetDB().GetEntry(_item)._shopStock : 1;
        _poi.m_ShopItemStock[_item] = count;
        _poi.m_ShopItemStockCurrent.Add(_item, count);
    }
}
