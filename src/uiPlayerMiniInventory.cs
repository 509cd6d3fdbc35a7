/*
 * Shows one character's backpack as a small list limited to one category at a time.
 * ShowMiniInventory binds the panel to a character and subscribes to that backpack's change event,
 * so each change rebuilds the list and reapplies the chosen category. CloseMiniInventory drops the
 * subscription and hides the panel. Selecting an icon opens the shared item card, and deselecting
 * closes it.
 */
using System;
using UnityEngine;

/// <summary>
/// The small inventory beside the main hud: the same backpack lists, one category at a time.
/// </summary>
public class uiPlayerMiniInventory : MonoBehaviour
{
    public uiInventoryMultiListContainerMini m_Backpack;
    public uiPlayerInventory.BackpackCatagory m_CurrentCatagory = uiPlayerInventory.BackpackCatagory.All;

    [NonSerialized]
    public CharacterOverworld m_InventoryOwner;

    void Awake()
    {
        // The first SetActive(true) in ShowMiniInventory runs this Awake, so the filter is set
        // before that call builds the list.
        m_Backpack.m_FilterFunc = uiPlayerInventory.IsInCatagory;
    }

    public void ShowMiniInventory(CharacterOverworld _cow)
    {
        // Unsubscribes from the previous owner's backpack so that its changes stop rebuilding this
        // list after a switch.
        if (m_InventoryOwner != null)
        {
            m_InventoryOwner.m_PlayerInventory.Get(PlayerInventory.ContainerID.Backpack).ChangeEvent -= BackpackChangeEvent;
        }
        m_InventoryOwner = _cow;
        m_Backpack.m_Owner = _cow;
        gameObject.SetActive(true);
        _cow.m_PlayerInventory.Get(PlayerInventory.ContainerID.Backpack).ChangeEvent += BackpackChangeEvent;
        // Fills the list straight away instead of waiting for the first change.
        BackpackChangeEvent();
    }

    public void BackpackChangeEvent()
    {
        m_Backpack.GenerateList(m_InventoryOwner.m_PlayerInventory.Get(PlayerInventory.ContainerID.Backpack), true);
        m_Backpack.SetActive(m_CurrentCatagory);
    }

    public void ShowCatagory(uiPlayerInventory.BackpackCatagory _cat)
    {
        m_CurrentCatagory = _cat;
        m_Backpack.SetActive(_cat);
    }

    public bool LeftClick(uiItemIcon _itemIcon)
    {
        return FTKInput.Instance.m_ControllerClicked;
    }

    public void SelectItemIcon(uiItemIcon _itemIcon)
    {
        FTKUI.Instance.m_ItemCardDisplay.Show(_itemIcon.m_ItemName, _itemIcon.transform, m_InventoryOwner, uiItemDetail.Mode.ItemDisplay, null, false, 0, null, false);
    }

    public void DeselectItemIcon()
    {
        FTKUI.Instance.m_ItemCardDisplay.Close(uiItemDetail.Mode.ItemDisplay);
    }

    public void CloseMiniInventory()
    {
        if (m_InventoryOwner != null)
        {
            m_InventoryOwner.m_PlayerInventory.Get(PlayerInventory.ContainerID.Backpack).ChangeEvent -= BackpackChangeEvent;
            m_InventoryOwner = null;
        }
        gameObject.SetActive(false);
    }
}
