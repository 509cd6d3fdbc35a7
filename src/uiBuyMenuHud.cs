/*
 * EnableMenu binds a location, a character and a ContinueFSM, then Refresh builds the market
 * screen. It makes a buy row for each stocked item, a sell row for each backpack item, and the
 * icon list of the stock. A purchase is sent as an RPC on the location, at the price this
 * character pays there. A sale removes the item and adds its sell value to the character's gold
 * directly. Each buy and sell refreshes the screen, and Close resumes the ContinueFSM.
 * Right-clicking an icon records its item, so BuyCurrentItem and BuyAndEquipCurrentItem know which
 * one to buy.
 */
using System.Collections.Generic;
using GridEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A location's market: its stock at the location's price, bought and sold for the character's gold.
/// The stock is also shown as item icons, whose item menu buys the item.
/// </summary>
public class uiBuyMenuHud : uiPlayerItemContainerBase, IuiItemContainerList
{
    static uiBuyMenuHud gInstance;
    public static uiBuyMenuHud Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiBuyMenuHud>()); } }

    public Text m_Title;
    public uiLocationMenuEntry m_EntryPrefab;
    public Transform m_EntryRoot;
    public Transform m_SellRoot;
    public Transform m_ItemTarget;

    [System.NonSerialized]
    public MiniHexInfo m_POI;
    [System.NonSerialized]
    public CharacterOverworld m_Cow;
    [System.NonSerialized]
    public FTK_itembase.ID m_CurrentItem = FTK_itembase.ID.None;
    ContinueFSM m_ContinueFSM;
    uiItemContainerBase.OnItemClick m_BaseRightClick;
    List<uiLocationMenuEntry> m_Entries = new List<uiLocationMenuEntry>();

    protected override void Awake()
    {
        base.Awake();
        // The base class's right-click handler is kept and replaced by OnRightClick. OnRightClick
        // records the item and then calls the kept handler, so the base behaviour still runs.
        m_BaseRightClick = m_OnRightClickHandler;
        m_OnRightClickHandler = new uiItemContainerBase.OnItemClick(OnRightClick);
    }

    public Transform GetListRootTransform()
    {
        return m_ItemTarget;
    }

    public void OnRightClick(uiItemIcon _itemIcon, PointerEventData _eventData)
    {
        m_CurrentItem = _itemIcon.m_ItemName;
        m_BaseRightClick(_itemIcon, _eventData);
    }

    public override void SetItemAppearance(uiItemIcon _itemIcon)
    {
        base.SetItemAppearance(_itemIcon);
        _itemIcon.m_NameText.text = _itemIcon.m_ItemInfo.GetLocalizedName();
        _itemIcon.m_CountText.text = _itemIcon.GetItemCount().ToString();
    }

    public void EnableMenu(string _title, ContinueFSM _cfsm, MiniHexInfo _poi, FTKPlayerID _player)
    {
        m_Title.text = _title;
        m_ContinueFSM = _cfsm;
        m_POI = _poi;
        m_Cow = FTKHub.Instance.GetCharacterOverworldByFID(_player);
        // The character becomes the container's owner before Refresh builds the icons.
        m_Owner = m_Cow;
        gameObject.SetActive(true);
        Refresh();
    }

    public int GetShopItemCost(FTK_itembase.ID _item)
    {
        // The location's multiplier for this character is applied to the item's gold value, so the
        // same item can cost different amounts for different characters or places.
        return FTKUtil.Price(FTK_itemsDB.GetDB().GetEntry(_item)._goldValue, m_POI.GetCostMultiplier(m_Cow));
    }

    public int GetItemCountInStock(FTK_itembase.ID _item, CharacterOverworld _cow)
    {
        return m_POI.m_ShopItemStockCurrent.GetItemCount(_item, _cow);
    }

    public void BuyCurrentItem()
    {
        Buy(m_CurrentItem);
    }

    public void BuyAndEquipCurrentItem()
    {
        FTK_itembase.ID item = m_CurrentItem;
        Buy(item);
        // The item is equipped straight after the buy request by its id. Refresh then runs a
        // second time, after the one inside Buy.
        m_Cow.ForceEquip(item, true);
        Refresh();
    }

    /// <summary>
    /// The pipe the market's pipe upgrade sells: the character's next pipe, or its own at the last.
    /// </summary>
    FTK_itembase.ID GetPipeItem()
    {
        FTK_pipe.ID next = FTK_pipeDB.GetDB().GetNextPipe(m_Cow);
        return FTK_pipeDB.Get(next == FTK_pipe.ID.None ? m_Cow.m_CharacterStats.m_Pipe : next).m_PipeItem;
    }

    public static int GetSellPrice(FTK_itembase.ID _item)
    {
        // Both arguments are passed as null, so the price takes nothing from this market or this
        // character.
        return FTK_itembase.GetItemBase(_item).GetSellValue(null, null);
    }

    public void Refresh()
    {
        foreach (uiLocationMenuEntry entry in m_Entries)
        {
            Destroy(entry.gameObject);
        }
        m_Entries.Clear();
        // The keys are copied before the loop. Rows are made only for counts above zero, so a key
        // whose count is zero stays in the dictionary but gets no row.
        foreach (FTK_itembase.ID item in new List<FTK_itembase.ID>(m_POI.m_ShopItemStockCurrent.m_CountDictionary.Keys))
        {
            int count = m_POI.m_ShopItemStockCurrent.GetItemCount(item);
            if (count > 0)
            {
                // The pipe upgrade row prices and buys the character's pipe item, while its label
                // and count stay those of pipeUpgrade. For example, stock of pipeUpgrade with
                // count 1 shows as the upgrade x1, at the next pipe's price.
                FTK_itembase.ID bought = item == FTK_itembase.ID.pipeUpgrade ? GetPipeItem() : item;
                int price = GetShopItemCost(bought);
                // bought is declared inside the loop, so each row's listener buys its own item.
                AddEntry(m_EntryRoot, item, count, price, () => Buy(bought)).UpdateWithCost(price);
            }
        }
        foreach (FTK_itembase.ID item in new List<FTK_itembase.ID>(m_Cow.m_Backpack.m_CountDictionary.Keys))
        {
            int count = m_Cow.m_Backpack.GetItemCount(item);
            if (count > 0)
            {
                AddEntry(m_SellRoot, item, count, GetSellPrice(item), () => Sell(item));
            }
        }
        GenerateListChild(m_POI.m_ShopItemStockCurrent, m_Cow);
    }

    uiLocationMenuEntry AddEntry(Transform _root, FTK_itembase.ID _item, int _count, int _price, UnityEngine.Events.UnityAction _action)
    {
        uiLocationMenuEntry entry = Instantiate(m_EntryPrefab, _root);
        entry.name = _item.ToString();
        entry.gameObject.SetActive(true);
        entry.m_Text0.text = FTKHub.Instance.GetItemDisplayName(_item) + " x" + _count;
        entry.m_Text1.text = _price.ToString();
        // The prefab's ServiceButton records which item this row is for.
        entry.GetComponent<ServiceButton>().m_AssociatedItem = _item;
        entry.m_Button.onClick.AddListener(_action);
        m_Entries.Add(entry);
        return entry;
    }

    public void Buy(FTK_itembase.ID _item)
    {
        // Buyer, item and price go to every client as an RPC on the location, and the price is
        // computed on this client.
        m_POI.RPCAllSelf("BuyDoneRPC", m_Cow.m_FTKPlayerID, _item, GetShopItemCost(_item), true);
        Refresh();
    }

    public void Sell(FTK_itembase.ID _item)
    {
        // Selling is done locally, with no RPC: a backpack removal and the sell price added to the
        // character's gold.
        m_Cow.RemoveItemFromBackpack(_item);
        m_Cow.m_CharacterStats.m_Gold += GetSellPrice(_item);
        Refresh();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        // The null-conditional call lets the menu close even when no ContinueFSM was given.
        m_ContinueFSM?.Continue();
    }
}
