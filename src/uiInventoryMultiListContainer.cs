/*
 * Keeps one list root per backpack category, fills each with item icons, and switches which root
 * is visible and scrolled. Awake reuses m_ItemTarget as the root of the first category and clones
 * it for the rest, placing every clone beside it. GenerateList rebuilds every category except
 * Quick from an item container, filtered per category through m_FilterFunc and grouped by object
 * type. Quick lists the inventory owner's quick items instead. SetActive shows one root, and
 * clicks and hover feed selection back into m_uiPlayerInventory.
 */
using System;
using System.Collections.Generic;
using GridEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class uiInventoryMultiListContainer : uiPlayerItemContainerBase {
    /// <summary>
    /// Returns true when an item should appear in the given category; non-Quick lists only contain
    /// items it accepts.
    /// </summary>
    public delegate bool FilterFunc(FTK_itembase.ID _itemID, uiPlayerInventory.BackpackCatagory _cat);

    public uiItemIcon m_QuickPrefab;

    public uiPlayerInventory m_uiPlayerInventory;

    public Transform m_ItemTarget;

    private Dictionary<uiPlayerInventory.BackpackCatagory, Transform> m_TargetTable;

    /// <summary>
    /// Icon count per category, written at the end of each GenerateListChild and read by
    /// GetItemCountInCat.
    /// </summary>
    private Dictionary<uiPlayerInventory.BackpackCatagory, int> m_TargetCountTable;

    /// <summary>
    /// The right-click handler present before Awake replaced it; both click wrappers finish by
    /// calling it.
    /// </summary>
    private uiItemContainerBase.OnItemClick m_BaseRightClick;

    public uiInventoryMultiListContainer.FilterFunc m_FilterFunc;

    protected override void Awake() {
        base.Awake();

        m_OnLeftClickHandler = new uiItemContainerBase.OnItemClick(OnLeftClick);

        m_PointerHandler = new uiItemContainerBase.PointerHandler(PointerHandlerFunc);

        m_BaseRightClick = m_OnRightClickHandler;
        m_OnRightClickHandler = new uiItemContainerBase.OnItemClick(OnRightClick);
        m_TargetTable = new Dictionary<uiPlayerInventory.BackpackCatagory, Transform>();
        // original starts as the scene object, so the first enum value reuses it. It is nulled
        // after each store, so every later value gets a fresh clone: with N categories, one reused
        // root plus N-1 copies.
        Transform original = m_ItemTarget;
        foreach (uiPlayerInventory.BackpackCatagory backpackCatagory in Enum.GetValues(typeof(uiPlayerInventory.BackpackCatagory))) {
            if (original == null) {
                original = UnityEngine.Object.Instantiate<Transform>(m_ItemTarget);
            }

            m_TargetTable[backpackCatagory] = original;
            original = null;
        }

        m_TargetCountTable = new Dictionary<uiPlayerInventory.BackpackCatagory, int>();
        foreach (uiPlayerInventory.BackpackCatagory category in m_TargetTable.Keys) {
            // Clones made by Instantiate without a parent sit at the scene root, so each is moved
            // beside m_ItemTarget with its local layout kept.
            m_TargetTable[category].transform.SetParent(m_ItemTarget.transform.parent, false);
            m_TargetCountTable[category] = 0;
        }
    }

    /// <summary>
    /// Shows only the list for _cat and makes it the ScrollRect content and selectable parent. _cat
    /// must be a key in m_TargetTable, or activeList stays null and the content assignment throws.
    /// </summary>
    public Transform SetActive(uiPlayerInventory.BackpackCatagory _cat) {
        GameObject activeList = null;
        foreach (uiPlayerInventory.BackpackCatagory category in m_TargetTable.Keys) {
            m_TargetTable[category].gameObject.SetActive(_cat == category);
            if (_cat == category) {
                activeList = m_TargetTable[category].gameObject;
            }
        }

        ScrollRect scrollRect = base.GetComponent<ScrollRect>();
        scrollRect.content = activeList.GetComponent<RectTransform>();
        m_SelectableParent = m_TargetTable[_cat];
        return m_TargetTable[_cat];
    }

    public Transform GetActiveList(uiPlayerInventory.BackpackCatagory _cat) {
        return m_TargetTable[_cat];
    }

    public int GetItemCountInCat(uiPlayerInventory.BackpackCatagory _cat) {
        return m_TargetCountTable[_cat];
    }

    /// <summary>
    /// Quick is skipped here, so its list is only built by calling GenerateListChild with Quick
    /// directly.
    /// </summary>
    public void GenerateList(ItemContainer _itemContainer, bool _clear) {
        foreach (uiPlayerInventory.BackpackCatagory category in m_TargetTable.Keys) {
            if (category != uiPlayerInventory.BackpackCatagory.Quick) {
                GenerateListChild(_itemContainer, _clear, category);
            }
        }
    }

    public void GenerateListChild(ItemContainer _itemContainer, bool _clear, uiPlayerInventory.BackpackCatagory _cat) {
        Transform listRoot = m_TargetTable[_cat];
        if (_clear) {
            // Destroy only takes effect at the end of the frame, so old icons are also detached
            // from listRoot. This is done in a second loop because re-parenting while enumerating
            // listRoot would disturb that enumeration.
            List<Transform> children = new List<Transform>(listRoot.childCount);
            foreach (Transform child in listRoot) {
                children.Add(child);
                child.gameObject.SetActive(false);
                UnityEngine.Object.Destroy(child.gameObject);
            }

            foreach (Transform child in children) {
                child.SetParent(null);
            }
        }

        // index is both the index passed to each new icon and the final count stored for the
        // category.
        int index = 0;
        // Quick takes the owner's quick item IDs in their stored order and applies no filter.
        if (_cat == uiPlayerInventory.BackpackCatagory.Quick) {
            foreach (FTK_itembase.ID itemID in m_uiPlayerInventory.m_InventoryOwner.m_QuickItems) {
                uiItemIcon itemIcon = uiItemIcon.CreateInstance(m_QuickPrefab, itemID, _itemContainer, this, index);
                itemIcon.Setup(this);
                SetItemAppearance(itemIcon);
                itemIcon.transform.SetParent(listRoot, false);
                itemIcon.transform.localScale = Vector3.one;
                index++;
            }
        } else {
            // Each object type rescans every key in the count dictionary, collecting items of one
            // type into one list so they end up next to each other.
            Dictionary<FTK_itembase.ObjectType, List<FTK_itembase.ID>> itemsByType = new Dictionary<FTK_itembase.ObjectType, List<FTK_itembase.ID>>();
            foreach (FTK_itembase.ObjectType objectType in Enum.GetValues(typeof(FTK_itembase.ObjectType))) {
                foreach (FTK_itembase.ID itemID in _itemContainer.m_CountDictionary.Keys) {
                    FTK_itembase itemBase = FTK_itembase.GetItemBase(itemID);
                    if (itemBase.m_ObjectType == objectType) {
                        if (!itemsByType.ContainsKey(objectType)) {
                            itemsByType[objectType] = new List<FTK_itembase.ID>();
                        }

                        itemsByType[objectType].Add(itemID);
                    }
                }
            }

            foreach (FTK_itembase.ObjectType objectType in itemsByType.Keys) {
                foreach (FTK_itembase.ID itemID in itemsByType[objectType]) {
                    // With no filter set, no icon is created and the category count stays 0.
                    if (m_FilterFunc != null && m_FilterFunc(itemID, _cat)) {
                        uiItemIcon prefab = m_ItemIconPrefab;
                        if (_cat == uiPlayerInventory.BackpackCatagory.Quick) {
                            prefab = m_QuickPrefab;
                        }

                        uiItemIcon itemIcon = uiItemIcon.CreateInstance(prefab, itemID, _itemContainer, this, index);
                        itemIcon.Setup(this);
                        SetItemAppearance(itemIcon);
                        itemIcon.transform.SetParent(listRoot, false);
                        itemIcon.transform.localScale = Vector3.one;
                        index++;
                    }
                }
            }
        }

        m_TargetCountTable[_cat] = index;
        Changed();
    }

    public override void SetItemAppearance(uiItemIcon _itemIcon) {
        base.SetItemAppearance(_itemIcon);
        // The count goes into the name, e.g. three of an item reads as its name followed by "
        // (3)".
        _itemIcon.m_NameText.text = _itemIcon.m_ItemInfo.GetLocalizedName() + " (" + _itemIcon.GetItemCount().ToString() + ")";
        _itemIcon.m_Image.sprite = (Sprite)FTKHub.Instance.m_ItemIconTable[_itemIcon.m_ItemName];
    }

    public void OnLeftClick(uiItemIcon _itemIcon, PointerEventData _eventData) {
        // A left click selects the icon and runs the base right-click handler only when LeftClick
        // returns true.
        if (m_uiPlayerInventory.LeftClick(_itemIcon)) {
            m_uiPlayerInventory.SelectItemIcon(_itemIcon);
            m_BaseRightClick(_itemIcon, _eventData);
        }
    }

    public void OnRightClick(uiItemIcon _itemIcon, PointerEventData _eventData) {
        m_uiPlayerInventory.SelectItemIcon(_itemIcon);
        m_BaseRightClick(_itemIcon, _eventData);
    }

    /// <summary>
    /// Hover exit is ignored, so the selection stays on the last icon entered.
    /// </summary>
    public void PointerHandlerFunc(uiItemIcon _itemIcon, bool _enter) {
        if (_enter) {
            m_uiPlayerInventory.SelectItemIcon(_itemIcon);
        }
    }

    public override void OnLostFocus() {
        base.OnLostFocus();
    }
}
