/*
 * Keeps a fixed table of seven category list roots for m_uiPlayerMiniInventory, with All on
 * m_ItemTarget and the rest cloned beside it. GenerateList rebuilds every category, including
 * Quick. Quick items come from the mini inventory's owner, and the other categories come from the
 * container filtered by m_FilterFunc, in dictionary order. SetActive shows one root, makes it the
 * ScrollRect content and reports whether it has children. Clicks and hover route selection to
 * m_uiPlayerMiniInventory.
 */
using System.Collections.Generic;
using GridEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class uiInventoryMultiListContainerMini : uiPlayerItemContainerBase {
    public delegate bool FilterFunc(FTK_itembase.ID _itemID, uiPlayerInventory.BackpackCatagory _cat);

    public uiItemIcon m_QuickPrefab;

    public uiPlayerMiniInventory m_uiPlayerMiniInventory;

    public Transform m_ItemTarget;

    private Dictionary<uiPlayerInventory.BackpackCatagory, Transform> m_TargetTable;

    private Dictionary<uiPlayerInventory.BackpackCatagory, int> m_TargetCountTable;

    private uiItemContainerBase.OnItemClick m_BaseRightClick;

    public uiInventoryMultiListContainerMini.FilterFunc m_FilterFunc;

    public void Awake() {
        base.Awake();

        m_OnLeftClickHandler = new uiItemContainerBase.OnItemClick(OnLeftClick);

        m_PointerHandler = new uiItemContainerBase.PointerHandler(PointerHandlerFunc);

        // Saved before the wrapper is assigned, so OnRightClick reaches the earlier handler rather
        // than itself.
        m_BaseRightClick = m_OnRightClickHandler;
        m_OnRightClickHandler = new uiItemContainerBase.OnItemClick(OnRightClick);
        m_TargetTable = new Dictionary<uiPlayerInventory.BackpackCatagory, Transform>();
        // Only these seven categories have roots. Passing any other category to GetItemCountInCat
        // or GenerateListChild throws KeyNotFoundException, and SetActive leaves activeList null.
        m_TargetTable[uiPlayerInventory.BackpackCatagory.Quick] = UnityEngine.Object.Instantiate<Transform>(m_ItemTarget);
        m_TargetTable[uiPlayerInventory.BackpackCatagory.All] = m_ItemTarget;
        m_TargetTable[uiPlayerInventory.BackpackCatagory.Weapons] = UnityEngine.Object.Instantiate<Transform>(m_ItemTarget);
        m_TargetTable[uiPlayerInventory.BackpackCatagory.Armors] = UnityEngine.Object.Instantiate<Transform>(m_ItemTarget);
        m_TargetTable[uiPlayerInventory.BackpackCatagory.Magics] = UnityEngine.Object.Instantiate<Transform>(m_ItemTarget);
        m_TargetTable[uiPlayerInventory.BackpackCatagory.Herbs] = UnityEngine.Object.Instantiate<Transform>(m_ItemTarget);
        m_TargetTable[uiPlayerInventory.BackpackCatagory.Others] = UnityEngine.Object.Instantiate<Transform>(m_ItemTarget);
        m_TargetCountTable = new Dictionary<uiPlayerInventory.BackpackCatagory, int>();
        foreach (uiPlayerInventory.BackpackCatagory category in m_TargetTable.Keys) {
            m_TargetTable[category].transform.SetParent(m_ItemTarget.transform.parent, false);
            m_TargetCountTable[category] = 0;
        }
    }

    /// <summary>
    /// Returns true when the shown root has at least one child transform, so an empty category
    /// gives false.
    /// </summary>
    public bool SetActive(uiPlayerInventory.BackpackCatagory _cat) {
        GameObject activeList = null;
        foreach (uiPlayerInventory.BackpackCatagory category in m_TargetTable.Keys) {
            m_TargetTable[category].gameObject.SetActive(_cat == category);
            if (_cat == category) {
                activeList = m_TargetTable[category].gameObject;
            }
        }

        ScrollRect scrollRect = base.GetComponent<ScrollRect>();
        scrollRect.content = activeList.GetComponent<RectTransform>();
        return activeList.transform.childCount > 0;
    }

    public int GetItemCountInCat(uiPlayerInventory.BackpackCatagory _cat) {
        return m_TargetCountTable[_cat];
    }

    /// <summary>
    /// Unlike the full container, Quick is rebuilt here too.
    /// </summary>
    public void GenerateList(ItemContainer _itemContainer, bool _clear) {
        foreach (uiPlayerInventory.BackpackCatagory category in m_TargetTable.Keys) {
            GenerateListChild(_itemContainer, _clear, category);
        }
    }

    public void GenerateListChild(ItemContainer _itemContainer, bool _clear, uiPlayerInventory.BackpackCatagory _cat) {
        Transform listRoot = m_TargetTable[_cat];
        if (_clear) {
            // Old icons are deactivated and destroyed but stay children of listRoot until the end
            // of the frame. Icons here are not passed to Setup, and no ChangeEvent is raised after
            // rebuilding.
            foreach (Transform child in listRoot) {
                child.gameObject.SetActive(false);
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }

        int index = 0;
        // Quick lists the owner's quick item IDs without filtering, using m_QuickPrefab.
        if (_cat == uiPlayerInventory.BackpackCatagory.Quick) {
            foreach (FTK_itembase.ID itemID in m_uiPlayerMiniInventory.m_InventoryOwner.m_QuickItems) {
                uiItemIcon itemIcon = uiItemIcon.CreateInstance(m_QuickPrefab, itemID, _itemContainer, this, index);
                SetItemAppearance(itemIcon);
                itemIcon.transform.SetParent(listRoot, false);
                itemIcon.transform.localScale = Vector3.one;
                index++;
            }
        } else {
            // Items are listed in the order the count dictionary enumerates them, with no grouping
            // by object type.
            foreach (KeyValuePair<FTK_itembase.ID, int> itemCount in _itemContainer.m_CountDictionary) {
                // With no filter set, nothing is listed and the count for _cat becomes 0.
                if (m_FilterFunc != null && m_FilterFunc(itemCount.Key, _cat)) {
                    uiItemIcon itemIcon = uiItemIcon.CreateInstance(m_ItemIconPrefab, itemCount.Key, _itemContainer, this, index);
                    SetItemAppearance(itemIcon);
                    itemIcon.transform.SetParent(listRoot, false);
                    itemIcon.transform.localScale = Vector3.one;
                    index++;
                }
            }
        }

        // index ends as the number of icons created, e.g. three filtered items store 3.
        m_TargetCountTable[_cat] = index;
    }

    public override void SetItemAppearance(uiItemIcon _itemIcon) {
        base.SetItemAppearance(_itemIcon);
        // There is no space before the parenthesis: three of an item reads as its name followed by
        // "(3)".
        _itemIcon.m_NameText.text = _itemIcon.m_ItemInfo.GetLocalizedName() + "(" + _itemIcon.GetItemCount().ToString() + ")";
        _itemIcon.m_Image.sprite = (Sprite)FTKHub.Instance.m_ItemIconTable[_itemIcon.m_ItemName];
    }

    /// <summary>
    /// Forwards to the base right-click handler only when LeftClick returns true, without selecting
    /// the icon first.
    /// </summary>
    public void OnLeftClick(uiItemIcon _itemIcon, PointerEventData _eventData) {
        if (m_uiPlayerMiniInventory.LeftClick(_itemIcon)) {
            m_BaseRightClick(_itemIcon, _eventData);
        }
    }

    public void OnRightClick(uiItemIcon _itemIcon, PointerEventData _eventData) {
        m_uiPlayerMiniInventory.SelectItemIcon(_itemIcon);
        m_BaseRightClick(_itemIcon, _eventData);
    }

    /// <summary>
    /// Hover enter selects the icon and hover exit clears the selection.
    /// </summary>
    public void PointerHandlerFunc(uiItemIcon _itemIcon, bool _enter) {
        if (_enter) {
            m_uiPlayerMiniInventory.SelectItemIcon(_itemIcon);
        } else {
            m_uiPlayerMiniInventory.DeselectItemIcon();
        }
    }
}
