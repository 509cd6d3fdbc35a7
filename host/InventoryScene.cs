/*
 * Rebuilds the UI's inventory, mini inventory and item popup menu from the named children of the
 * saved scene, with one shared item icon as every list's and slot's prefab. SetUp stores that icon
 * in gIcon, so SetUp must run before SetUpShop. Each rebuilt part is briefly woken by Wake so that
 * the objects it makes on waking exist and can be named after backpack categories or popup
 * actions.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static TitleScene;

/// <summary>
/// The inventory's part of the game's UI as the saved scene holds it: the backpack lists and their
/// tabs, the equipment slots, the mini inventory and the item icon they are made of.
/// </summary>
public static class InventoryScene
{
    /// <summary>
    /// Null until SetUp runs; SetUpShop hands it to the market.
    /// </summary>
    static uiItemIcon gIcon;

    public static void SetUp(FTKUI _ui)
    {
        Transform prefabs = Child("InventoryPrefabs", _ui.transform);
        // An inactive parent keeps the icon template below it inactive in the hierarchy, so the
        // template itself never shows.
        prefabs.gameObject.SetActive(false);
        uiItemIcon icon = Child("m_ItemIcon", prefabs).gameObject.AddComponent<uiItemIcon>();
        icon.m_NameText = Child("Name", icon.transform).gameObject.AddComponent<Text>();
        icon.m_CountText = Child("Count", icon.transform).gameObject.AddComponent<Text>();
        icon.m_Image = Child("Image", icon.transform).gameObject.AddComponent<Image>();
        gIcon = icon;

        // DestroyImmediate removes the old object now rather than at the end of the frame, so it
        // is gone before its replacement is looked up under _ui.
        UnityEngine.Object.DestroyImmediate(_ui.m_PlayerInventory.gameObject);
        uiPlayerInventory inventory = Child("m_PlayerInventory", _ui.transform).gameObject.AddComponent<uiPlayerInventory>();
        _ui.m_PlayerInventory = inventory;
        inventory.gameObject.SetActive(false);
        inventory.m_Backpack = Lists<uiInventoryMultiListContainer>(inventory.transform, icon);
        inventory.m_Backpack.m_uiPlayerInventory = inventory;
        inventory.m_Backpack.m_QuickPrefab = icon;
        inventory.m_Backpack.m_ItemTarget = inventory.m_Backpack.transform.Find("Lists/m_ItemTarget");
        Transform tabs = Child("Tabs", inventory.transform);
        // One tab per BackpackCatagory value, in declaration order, so m_TabCounts[i] is the count
        // text of the i-th category. Each lambda call captures its own cat, so each button shows
        // its own category.
        inventory.m_TabCounts = Enum.GetValues(typeof(uiPlayerInventory.BackpackCatagory)).Cast<uiPlayerInventory.BackpackCatagory>().Select(cat =>
        {
            Transform tab = Child(cat.ToString(), tabs);
            tab.gameObject.AddComponent<Button>().onClick.AddListener(() => inventory.ShowCatagory(cat));
            return Child("Count", tab).gameObject.AddComponent<Text>();
        }).ToArray();
        Transform slots = Child("Equipped", inventory.transform);
        // Every ContainerID except the first in declaration order gets a slot, found under
        // Equipped by its enum name. An enum of five values gives four slots.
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

        // Each category's list is named after its category while the inventory is awake.
        Wake(inventory.transform, () => Name(inventory.m_Backpack.GetActiveList));
        // The mini backpack exposes no list per category, so each category is made active in turn
        // and the scroll content is named. When the loop ends, the last category is the one left
        // active.
        Wake(mini.transform, () => Name(cat =>
        {
            mini.m_Backpack.SetActive(cat);
            return mini.m_Backpack.GetComponent<ScrollRect>().content;
        }));
        SetUpPopupMenu(_ui.m_PopupMenu);
    }

    /// <summary>
    /// The market's stock as item icons, under m_ItemTarget.
    /// </summary>
    public static void SetUpShop(uiBuyMenuHud _shop)
    {
        UnityEngine.Object.DestroyImmediate(_shop.m_ItemIconPrefab.gameObject);
        // Depends on SetUp having stored gIcon; before that, the market gets null.
        _shop.m_ItemIconPrefab = gIcon;
    }

    /// <summary>
    /// The item menu: one button an action (one a fellow character for Give), on a background that
    /// keeps clicks, over a screen-wide catcher that closes it.
    /// </summary>
    static void SetUpPopupMenu(uiPopupMenu _popup)
    {
        UnityEngine.Object.DestroyImmediate(_popup.m_Cow.gameObject);
        _popup.m_Cow = null;
        uiPopupMenuButton prefab = _popup.m_ButtonPrefab;
        // The button prefab's old selectable object is swapped for a Button added on the prefab
        // itself.
        UnityEngine.Object.DestroyImmediate(prefab.m_UnitySelectable.gameObject);
        prefab.m_UnitySelectable = prefab.gameObject.AddComponent<Button>();
        prefab.m_DisableColor = Color.grey;
        Child("Background", _popup.m_DisplayRoot).gameObject.AddComponent<uiPopupMenuBackground>();
        (uiPopupMenu.Action, string, int)[] actions =
        {
            (uiPopupMenu.Action.Use, "STR_buttonUse", 1), (uiPopupMenu.Action.Equip, "STR_buttonEquip", 1), (uiPopupMenu.Action.Unequip, "STR_buttonUnequip", 1),
            (uiPopupMenu.Action.Hide, "STR_buttonHide", 1), (uiPopupMenu.Action.Unhide, "STR_buttonUnhide", 1), (uiPopupMenu.Action.Sell, "STR_buttonSell", 1),
            (uiPopupMenu.Action.Give, "STR_buttonGive", GameFlowMC.gMaxPlayers - 1), (uiPopupMenu.Action.Buy, "STR_buttonBuy", 1),
            (uiPopupMenu.Action.BuyEquip, "STR_buttonBuyEquip", 1), (uiPopupMenu.Action.Close, "STR_buttonCancel", 1),
        };
        // m_Count is the number of buttons an action gets. Give has one per other player: a
        // gMaxPlayers of 4 gives 3.
        _popup.m_Popups = actions.Select(a => new uiPopupMenu.PopupButton { m_Action = a.Item1, m_DisplayName = a.Item2, m_Count = a.Item3 }).ToArray();
        Wake(_popup.transform, () =>
        {
            foreach (uiPopupMenu.PopupButton pb in _popup.m_Popups)
            {
                for (int i = 0; i < pb.m_Count; i++)
                {
                    // A single button takes the action's name, as in "Use". Several buttons are
                    // numbered from zero, as in "Give0", "Give1", "Give2". m_Buttons is read only
                    // here, inside Wake, after the popup has been active.
                    _popup.m_Buttons[pb.m_Action][i].name = pb.m_Action + (pb.m_Count > 1 ? i.ToString() : string.Empty);
                }
            }
        });
    }

    static void Name(Func<uiPlayerInventory.BackpackCatagory, Transform> _list)
    {
        foreach (uiPlayerInventory.BackpackCatagory cat in Enum.GetValues(typeof(uiPlayerInventory.BackpackCatagory)))
        {
            // Throws if _list returns null for a category.
            _list(cat).name = cat.ToString();
        }
    }

    /// <summary>
    /// Wakes a part of the scene on its own, as the saved scene holds it after its first frame, and
    /// names what its waking made; the part goes back hidden.
    /// </summary>
    static void Wake(Transform _part, Action _name)
    {
        Transform parent = _part.parent;
        // Activating and then detaching to the scene root lets the part be active in the hierarchy
        // even when its parent is inactive. The false keeps its local position rather than its
        // world position.
        _part.gameObject.SetActive(true);
        _part.SetParent(null, false);
        _name();
        _part.gameObject.SetActive(false);
        // The part is hidden again and returned to its old parent, keeping its local transform.
        _part.SetParent(parent, false);
    }

    /// <summary>
    /// A list container whose category lists sit side by side under Lists, in a scroll view.
    /// </summary>
    static T Lists<T>(Transform _parent, uiItemIcon _icon) where T : uiItemContainerBase
    {
        Transform root = Child("m_Backpack", _parent);
        root.gameObject.AddComponent<ScrollRect>();
        // Callers look this target up afterwards as "Lists/m_ItemTarget" under the returned
        // container.
        Child("m_ItemTarget", Child("Lists", root));
        // The ScrollRect is added before T, so it is already on the object when T is added.
        T lists = root.gameObject.AddComponent<T>();
        lists.m_ItemIconPrefab = _icon;
        return lists;
    }
}
