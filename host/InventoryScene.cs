using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory's part of the game's UI as the saved scene holds it: the backpack lists and their
/// tabs, the equipment slots, the mini inventory and the item icon they are made of.
/// </summary>
public static class InventoryScene
{
    public static void SetUp(FTKUI _ui)
    {
        Transform prefabs = Child("InventoryPrefabs", _ui.transform);
        prefabs.gameObject.SetActive(false);
        uiItemIcon icon = Child("m_ItemIcon", prefabs).gameObject.AddComponent<uiItemIcon>();
        icon.m_NameText = Child("Name", icon.transform).gameObject.AddComponent<Text>();
        icon.m_CountText = Child("Count", icon.transform).gameObject.AddComponent<Text>();
        icon.m_Image = Child("Image", icon.transform).gameObject.AddComponent<Image>();

        UnityEngine.Object.DestroyImmediate(_ui.m_PlayerInventory.gameObject);
        uiPlayerInventory inventory = Child("m_PlayerInventory", _ui.transform).gameObject.AddComponent<uiPlayerInventory>();
        _ui.m_PlayerInventory = inventory;
        inventory.gameObject.SetActive(false);
        inventory.m_Backpack = Lists<uiInventoryMultiListContainer>(inventory.transform, icon);
        inventory.m_Backpack.m_uiPlayerInventory = inventory;
        inventory.m_Backpack.m_QuickPrefab = icon;
        inventory.m_Backpack.m_ItemTarget = inventory.m_Backpack.transform.Find("Lists/m_ItemTarget");
        Transform tabs = Child("Tabs", inventory.transform);
        inventory.m_TabCounts = Enum.GetValues(typeof(uiPlayerInventory.BackpackCatagory)).Cast<uiPlayerInventory.BackpackCatagory>().Select(cat =>
        {
            Transform tab = Child(cat.ToString(), tabs);
            tab.gameObject.AddComponent<Button>().onClick.AddListener(() => inventory.ShowCatagory(cat));
            return Child("Count", tab).gameObject.AddComponent<Text>();
        }).ToArray();
        Transform slots = Child("Equipped", inventory.transform);
        inventory.m_EquipSlots = Enum.GetValues(typeof(PlayerInventory.ContainerID)).Cast<PlayerInventory.ContainerID>().Skip(1).Select(id =>
        {
            uiInventory1ItemContainer slot = Child(id.ToString(), slots).gameObject.AddComponent<uiInventory1ItemContainer>();
            slot.m_ContainerID = id;
            slot.m_ItemIconPrefab = icon;
            slot.m_ItemTarget = slot.transform;
            return slot;
        }).ToArray();

        UnityEngine.Object.DestroyImmediate(_ui.m_PlayerMiniInventory.gameObject);
        uiPlayerMiniInventory mini = Child("m_PlayerMiniInventory", _ui.transform).gameObject.AddComponent<uiPlayerMiniInventory>();
        _ui.m_PlayerMiniInventory = mini;
        mini.gameObject.SetActive(false);
        mini.m_Backpack = Lists<uiInventoryMultiListContainerMini>(mini.transform, icon);
        mini.m_Backpack.m_uiPlayerMiniInventory = mini;
        mini.m_Backpack.m_QuickPrefab = icon;
        mini.m_Backpack.m_ItemTarget = mini.m_Backpack.transform.Find("Lists/m_ItemTarget");
    }

    /// <summary>
    /// A list container whose category lists sit side by side under Lists, in a scroll view.
    /// </summary>
    static T Lists<T>(Transform _parent, uiItemIcon _icon) where T : uiItemContainerBase
    {
        Transform root = Child("m_Backpack", _parent);
        root.gameObject.AddComponent<ScrollRect>();
        Child("m_ItemTarget", Child("Lists", root));
        T lists = root.gameObject.AddComponent<T>();
        lists.m_ItemIconPrefab = _icon;
        return lists;
    }

    static Transform Child(string _name, Transform _parent)
    {
        Transform t = new GameObject(_name).transform;
        t.SetParent(_parent, false);
        return t;
    }
}
