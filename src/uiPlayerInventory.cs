/*
 * ShowCharacterInventory binds the panel to one character. It subscribes to the ChangeEvent of the
 * backpack and of each equipment slot, builds every list at once and shows the current tab. Each
 * change event then rebuilds its own lists. Unlisten removes the subscriptions and must run before
 * the owner changes or the panel closes, which ShowCharacterInventory and CloseInventory both do.
 * Selecting an icon shows the shared item card from FTKUI.
 */
using System;
using GridEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A character's inventory: the backpack in one list per category with its count on each tab, and
/// the equipment slots.
/// </summary>
public class uiPlayerInventory : MonoBehaviour
{
    /// <summary>
    /// The values double as indexes into m_TabCounts, so that array needs one Text for each value,
    /// in this order: seven in all.
    /// </summary>
    public enum BackpackCatagory
    {
        Quick,
        All,
        Weapons,
        Armors,
        Magics,
        Herbs,
        Others,
    }

    static uiPlayerInventory gInstance;
    public static uiPlayerInventory Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiPlayerInventory>()); } }

    public uiInventoryMultiListContainer m_Backpack;
    public uiInventory1ItemContainer[] m_EquipSlots;
    public Text[] m_TabCounts;
    /// <summary>
    /// Kept across openings, so the inventory reopens on the last tab shown.
    /// </summary>
    public BackpackCatagory m_CurrentCatagory = BackpackCatagory.All;

    [NonSerialized]
    public CharacterOverworld m_InventoryOwner;

    void Awake()
    {
        // The backpack list is given IsInCatagory as its filter, so tab membership is decided by
        // that method.
        m_Backpack.m_FilterFunc = IsInCatagory;
    }

    /// <summary>
    /// Which backpack tab lists an item: All lists everything, Quick only the chosen quick items.
    /// </summary>
    public static bool IsInCatagory(FTK_itembase.ID _itemID, BackpackCatagory _cat)
    {
        // The item's base data is looked up on each call. A herb, for example, passes for All and
        // Herbs only, and any type not named below falls to Others. Quick is never matched here;
        // the Quick list is built separately in BackpackChangeEvent.
        switch (FTK_itembase.GetItemBase(_itemID).m_ObjectType)
        {
            case FTK_itembase.ObjectType.weapon:
                return _cat == BackpackCatagory.All || _cat == BackpackCatagory.Weapons;
            case FTK_itembase.ObjectType.shield:
            case FTK_itembase.ObjectType.helmet:
            case FTK_itembase.ObjectType.armor:
            case FTK_itembase.ObjectType.boots:
            case FTK_itembase.ObjectType.necklace:
            case FTK_itembase.ObjectType.trinket:
                return _cat == BackpackCatagory.All || _cat == BackpackCatagory.Armors;
            case FTK_itembase.ObjectType.scroll:
            case FTK_itembase.ObjectType.orb:
                return _cat == BackpackCatagory.All || _cat == BackpackCatagory.Magics;
            case FTK_itembase.ObjectType.herb:
                return _cat == BackpackCatagory.All || _cat == BackpackCatagory.Herbs;
        }
        return _cat == BackpackCatagory.All || _cat == BackpackCatagory.Others;
    }

    public void ShowCharacterInventory(CharacterOverworld _cow, bool _instant)
    {
        // The previous owner's subscriptions are dropped first, so that owner's inventory changes
        // no longer redraw this panel.
        if (m_InventoryOwner != null)
        {
            Unlisten();
        }
        m_InventoryOwner = _cow;
        gameObject.SetActive(true);
        m_Backpack.m_Owner = _cow;
        // Because Unlisten runs first, there is one subscription per container even when the same
        // character is shown twice in a row.
        _cow.m_PlayerInventory.Get(PlayerInventory.ContainerID.Backpack).ChangeEvent += BackpackChangeEvent;
        foreach (uiInventory1ItemContainer slot in m_EquipSlots)
        {
            slot.m_Owner = _cow;
            _cow.m_PlayerInventory.Get(slot.m_ContainerID).ChangeEvent += EquipChangeEvent;
        }
        // Both handlers are called by hand once, so the lists show the current contents before any
        // change event fires.
        BackpackChangeEvent();
        EquipChangeEvent();
        ShowCatagory(m_CurrentCatagory);
    }

    void Unlisten()
    {
        m_InventoryOwner.m_PlayerInventory.Get(PlayerInventory.ContainerID.Backpack).ChangeEvent -= BackpackChangeEvent;
        foreach (uiInventory1ItemContainer slot in m_EquipSlots)
        {
            m_InventoryOwner.m_PlayerInventory.Get(slot.m_ContainerID).ChangeEvent -= EquipChangeEvent;
        }
    }

    public void BackpackChangeEvent()
    {
        ItemContainer backpack = m_InventoryOwner.m_PlayerInventory.Get(PlayerInventory.ContainerID.Backpack);
        // The full list is rebuilt, then the Quick child list, before counting, so the tab counts
        // are read from the fresh lists.
        m_Backpack.GenerateList(backpack, true);
        m_Backpack.GenerateListChild(backpack, true, BackpackCatagory.Quick);
        foreach (BackpackCatagory cat in Enum.GetValues(typeof(BackpackCatagory)))
        {
            // The cast relies on the enum values 0 to 6 matching the m_TabCounts slots; Herbs, for
            // example, is 5 and writes m_TabCounts[5].
            m_TabCounts[(int)cat].text = m_Backpack.GetItemCountInCat(cat).ToString();
        }
    }

    public void EquipChangeEvent()
    {
        foreach (uiInventory1ItemContainer slot in m_EquipSlots)
        {
            // All slots share one handler, so a change in any one slot rebuilds every slot.
            slot.GenerateListChild(m_InventoryOwner.m_PlayerInventory.Get(slot.m_ContainerID), m_InventoryOwner);
        }
    }

    public void ShowCatagory(BackpackCatagory _cat)
    {
        m_CurrentCatagory = _cat;
        m_Backpack.SetActive(_cat);
    }

    /// <summary>
    /// A left click opens the item's menu only when it comes from a pad; the mouse opens it with the
    /// right button.
    /// </summary>
    public bool LeftClick(uiItemIcon _itemIcon)
    {
        // Returns the input flag that says whether the click came from a controller; a mouse left
        // click gives false.
        return FTKInput.Instance.m_ControllerClicked;
    }

    public void SelectItemIcon(uiItemIcon _itemIcon)
    {
        // Shows the card in item display mode, with no compare character, no price and no close
        // callback.
        FTKUI.Instance.m_ItemCardDisplay.Show(_itemIcon.m_ItemName, _itemIcon.transform, m_InventoryOwner, uiItemDetail.Mode.ItemDisplay, null, false, 0, null, false);
    }

    public void DeselectItemIcon()
    {
        FTKUI.Instance.m_ItemCardDisplay.Close(uiItemDetail.Mode.ItemDisplay);
    }

    public void OnClose()
    {
        // The popup menu is hidden before the inventory closes, so it does not outlive the
        // inventory.
        FTKUI.Instance.m_PopupMenu.Hide();
        CloseInventory();
    }

    public void CloseInventory()
    {
        // This guard means closing twice, or closing before any owner was shown, does not try to
        // unsubscribe from a null owner.
        if (m_InventoryOwner != null)
        {
            Unlisten();
            m_InventoryOwner = null;
        }
        gameObject.SetActive(false);
    }
}
