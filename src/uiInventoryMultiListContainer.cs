using System;
using System.Collections.Generic;
using GridEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Keeps one child list per BackpackCatagory under the same parent, with only the active one shown
/// and scrolled.
/// </summary>
public class uiInventoryMultiListContainer : uiPlayerItemContainerBase {
    public delegate bool FilterFunc(FTK_itembase.ID _itemID, uiPlayerInventory.BackpackCatagory _cat);

    public uiItemIcon m_QuickPrefab;

    public uiPlayerInventory m_uiPlayerInventory;

    public Transform m_ItemTarget;

    private Dictionary<uiPlayerInventory.BackpackCatagory, Transform> m_TargetTable;

    private Dictionary<uiPlayerInventory.BackpackCatagory, int> m_TargetCountTable;

    private uiItemContainerBase.OnItemClick m_BaseRightClick;

    public uiInventoryMultiListContainer.FilterFunc m_FilterFunc;

    protected override void Awake() {
        base.Awake();

        m_OnLeftClickHandler = new uiItemContainerBase.OnItemClick(OnLeftClick);

        m_PointerHandler = new uiItemContainerBase.PointerHandler(PointerHandlerFunc);

        // Capture the base right-click handler before replacing it; OnLeftClick and OnRightClick
        // both forward to it, and capturing after would forward to itself.
        m_BaseRightClick = m_OnRightClickHandler;
        m_OnRightClickHandler = new uiItemContainerBase.OnItemClick(OnRightClick);
        m_TargetTable = new Dictionary<uiPlayerInventory.BackpackCatagory, Transform>();
        Array values = Enum.GetValues(typeof(uiPlayerInventory.BackpackCatagory));
        // The first category reuses the scene's m_ItemTarget and every later one gets a clone of
        // it, so one list exists per enum value. Clones copy whatever children m_ItemTarget holds
        // when Awake runs.
        Transform original = m_ItemTarget;
        foreach (uiPlayerInventory.BackpackCatagory backpackCatagory in values) {
            if (original == null) {
                original = UnityEngine.Object.Instantiate<Transform>(m_ItemTarget);
            }

            m_TargetTable[backpackCatagory] = original;
            // Null forces a fresh clone for each remaining category.
            original = null;
        }

        m_TargetCountTable = new Dictionary<uiPlayerInventory.BackpackCatagory, int>();
        foreach (uiPlayerInventory.BackpackCatagory current2 in m_TargetTable.Keys) {
            // Re-parenting with worldPositionStays false puts every list, including the original,
            // as a sibling at the same local layout.
            m_TargetTable[current2].transform.SetParent(m_ItemTarget.transform.parent, false);
            m_TargetCountTable[current2] = 0;
        }
    }

    /// <summary>
    /// Shows only the list for _cat and makes it the ScrollRect content and selectable parent. _cat
    /// must be a key in m_TargetTable, or gameObject stays null and the content assignment throws.
    /// </summary>
    public Transform SetActive(uiPlayerInventory.BackpackCatagory _cat) {
        GameObject gameObject = null;
        foreach (uiPlayerInventory.BackpackCatagory current in m_TargetTable.Keys) {
            m_TargetTable[current].gameObject.SetActive(_cat == current);
            if (_cat == current) {
                gameObject = m_TargetTable[current].gameObject;
            }
        }

        ScrollRect component = base.GetComponent<ScrollRect>();
        component.content = gameObject.GetComponent<RectTransform>();
        m_SelectableParent = m_TargetTable[_cat];
        return m_TargetTable[_cat];
    }

    public Transform GetActiveList(uiPlayerInventory.BackpackCatagory _cat) {
        return m_TargetTable[_cat];
    }

    /// <summary>
    /// Counts are the icons made by the last GenerateListChild for that category, not item
    /// quantities.
    /// </summary>
    public int GetItemCountInCat(uiPlayerInventory.BackpackCatagory _cat) {
        return m_TargetCountTable[_cat];
    }

    /// <summary>
    /// Quick is skipped here; its list is only rebuilt by calling GenerateListChild with Quick
    /// directly.
    /// </summary>
    public void GenerateList(ItemContainer _itemContainer, bool _clear) {
        foreach (uiPlayerInventory.BackpackCatagory current in m_TargetTable.Keys) {
            if (current != uiPlayerInventory.BackpackCatagory.Quick) {
                GenerateListChild(_itemContainer, _clear, current);
            }
        }
    }

    public void GenerateListChild(ItemContainer _itemContainer, bool _clear, uiPlayerInventory.BackpackCatagory _cat) {
        Transform transform = m_TargetTable[_cat];
        if (_clear) {
            // Children are collected and detached after the loop because changing the parent while
            // enumerating the Transform would disturb the enumeration. Destroy is deferred to
            // frame end, so detaching keeps the old icons out of childCount and layout right away.
            List<Transform> list = new List<Transform>(transform.childCount);
            foreach (Transform item in (Transform)transform) {
                Transform transform2 = (Transform)item;
                list.Add(transform2.gameObject.transform);
                transform2.gameObject.SetActive(false);
                UnityEngine.Object.Destroy(transform2.gameObject);
            }

            foreach (Transform current in list) {
                current.SetParent(null);
            }
        }

        // num is both the index passed to each new icon and the final count stored for the
        // category.
        int num = 0;
        // Quick lists follow the owner's m_QuickItems order and skip m_FilterFunc, so the same ID
        // can appear once per entry.
        if (_cat == uiPlayerInventory.BackpackCatagory.Quick) {
            foreach (FTK_itembase.ID current4 in m_uiPlayerInventory.m_InventoryOwner.m_QuickItems) {
                uiItemIcon quickPrefab = m_QuickPrefab;
                uiItemIcon uiItemIcon = uiItemIcon.CreateInstance(quickPrefab, current4, _itemContainer, this, num);
                uiItemIcon.Setup(this);
                SetItemAppearance(uiItemIcon);
                uiItemIcon.transform.SetParent(transform, false);
                uiItemIcon.transform.localScale = Vector3.one;
                num++;
            }
        } else {
            // Groups item IDs by ObjectType so icons come out grouped by type. It walks every key
            // once per enum value, so the cost is types × items.
            Dictionary<FTK_itembase.ObjectType, List<FTK_itembase.ID>> dictionary = new Dictionary<FTK_itembase.ObjectType, List<FTK_itembase.ID>>();
            Array values = Enum.GetValues(typeof(FTK_itembase.ObjectType));
            foreach (FTK_itembase.ObjectType key in values) {
                foreach (FTK_itembase.ID current3 in _itemContainer.m_CountDictionary.Keys) {
                    FTK_itembase itemBase = FTK_itembase.GetItemBase(current3);
                    if (itemBase.m_ObjectType == key) {
                        if (!dictionary.ContainsKey(key)) {
                            dictionary[key] = new List<FTK_itembase.ID>();
                        }

                        dictionary[key].Add(current3);
                    }
                }
            }

            foreach (FTK_itembase.ObjectType current5 in dictionary.Keys) {
                foreach (FTK_itembase.ID current6 in dictionary[current5]) {
                    // With no m_FilterFunc set, non-Quick lists stay empty.
                    if (m_FilterFunc != null && m_FilterFunc(current6, _cat)) {
                        uiItemIcon uiItemIcon2 = m_ItemIconPrefab;
                        // Never true here, since Quick takes the branch above; the regular prefab
                        // is always used.
                        if (_cat == uiPlayerInventory.BackpackCatagory.Quick) {
                            uiItemIcon2 = m_QuickPrefab;
                        }

                        uiItemIcon uiItemIcon3 = uiItemIcon.CreateInstance(uiItemIcon2, current6, _itemContainer, this, num);
                        uiItemIcon3.Setup(this);
                        SetItemAppearance(uiItemIcon3);
                        uiItemIcon3.transform.SetParent(transform, false);
                        uiItemIcon3.transform.localScale = Vector3.one;
                        num++;
                    }
                }
            }
        }

        m_TargetCountTable[_cat] = num;
        // Listeners are told after the count is stored, so they read the new value.
        Changed();
    }

    public override void SetItemAppearance(uiItemIcon _itemIcon) {
        base.SetItemAppearance(_itemIcon);
        // Name and count share one label, e.g. "Sword (3)"; there is no separate count text set
        // here.
        _itemIcon.m_NameText.text = _itemIcon.m_ItemInfo.GetLocalizedName() + " (" + _itemIcon.GetItemCount().ToString() + ")";
        _itemIcon.m_Image.sprite = (Sprite)FTKHub.Instance.m_ItemIconTable[_itemIcon.m_ItemName];
    }

    public void OnLeftClick(uiItemIcon _itemIcon, PointerEventData _eventData) {
        // Selection and the base right-click action only happen when the inventory's LeftClick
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
    /// Leaving an icon does not deselect here, unlike the other containers, so selection stays on
    /// the last hovered icon.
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
