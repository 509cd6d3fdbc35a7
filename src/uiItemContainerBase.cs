/*
 * Base for item-icon containers: turns pointer clicks into left or right handlers, builds and
 * refreshes an icon list from an item container, and raises ChangeEvent after list changes. Awake
 * installs OnItemClickFn as m_OnClickHandler, which dispatches on the pressed button to
 * m_OnLeftClickHandler or m_OnRightClickHandler. The containers shown here replace those after
 * calling base.Awake. GenerateListChild and LiveUpdateList need the instance to implement
 * IuiItemContainerList for its list root, and they show the pipe upgrade item as the character's
 * next pipe.
 */
using System;
using System.Collections.Generic;
using GridEditor;
using UnityEngine;
using UnityEngine.EventSystems;

public class uiItemContainerBase : FTKInputFocus {
    public delegate void OnChange();

    public delegate void OnItemClick(uiItemIcon _itemIcon, PointerEventData _eventData);

    public delegate void PointerHandler(uiItemIcon _itemIcon, bool _isEnter);

    public uiItemContainerBase.OnItemClick m_OnClickHandler;

    public uiItemContainerBase.OnItemClick m_OnLeftClickHandler;

    public uiItemContainerBase.OnItemClick m_OnRightClickHandler;

    public uiItemContainerBase.PointerHandler m_PointerHandler;

    public uiItemIcon m_ItemIconPrefab;

    public float m_ItemMenuMargin;

    /// <summary>
    /// Excluded from Unity serialization, so it starts null and must be assigned at runtime.
    /// </summary>
    [NonSerialized]
    public uiItemMenu m_ItemMenu;

    public event uiItemContainerBase.OnChange ChangeEvent;

    public virtual void SetItemAppearance(uiItemIcon _itemIcon) {
        _itemIcon.gameObject.SetActive(true);
    }

    public void OnItemClickFn(uiItemIcon _itemIcon, PointerEventData _eventData) {
        // Other buttons, such as middle, and unset handlers do nothing.
        if (_eventData.button == PointerEventData.InputButton.Left && m_OnLeftClickHandler != null) {
            m_OnLeftClickHandler(_itemIcon, _eventData);
        } else if (_eventData.button == PointerEventData.InputButton.Right && m_OnRightClickHandler != null) {
            m_OnRightClickHandler(_itemIcon, _eventData);
        }
    }

    protected virtual void Awake() {
        m_OnClickHandler = new uiItemContainerBase.OnItemClick(OnItemClickFn);
    }

    public void GenerateListChild(ItemContainer _itemContainer, CharacterOverworld _currentCow) {
        // Throws InvalidCastException when the subclass does not implement IuiItemContainerList;
        // the multi-list containers here do not.
        IuiItemContainerList iuiItemContainerList = (IuiItemContainerList)this;
        Transform listRootTransform = iuiItemContainerList.GetListRootTransform();
        // Old icons are deactivated at once so they stop showing, but Destroy removes them only at
        // the end of the frame.
        foreach (Transform child in listRootTransform) {
            child.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(child.gameObject);
        }

        // Fixes the display order by object type; items whose type is not in this array never get
        // an icon.
        FTK_itembase.ObjectType[] displayOrder = new FTK_itembase.ObjectType[] { FTK_itembase.ObjectType.upgrade, FTK_itembase.ObjectType.herb, FTK_itembase.ObjectType.scroll, FTK_itembase.ObjectType.orb, FTK_itembase.ObjectType.tool, FTK_itembase.ObjectType.candy, FTK_itembase.ObjectType.resource, FTK_itembase.ObjectType.trinket, FTK_itembase.ObjectType.necklace, FTK_itembase.ObjectType.weapon, FTK_itembase.ObjectType.shield, FTK_itembase.ObjectType.helmet, FTK_itembase.ObjectType.armor, FTK_itembase.ObjectType.boots, FTK_itembase.ObjectType.story };
        int index = 0;
        foreach (FTK_itembase.ObjectType objectType in displayOrder) {
            if (objectType != FTK_itembase.ObjectType.none) {
                // Each type rescans the whole count dictionary, so within a type items follow the
                // dictionary's enumeration order.
                foreach (KeyValuePair<FTK_itembase.ID, int> entry in _itemContainer.m_CountDictionary) {
                    FTK_itembase itemBase = FTK_itembase.GetItemBase(entry.Key);
                    if (itemBase.m_ObjectType == objectType) {
                        uiItemIcon itemIcon = null;
                        // The pipe upgrade entry is shown as the item of the character's next
                        // pipe, or of the current pipe when GetNextPipe returns None.
                        if (entry.Key == FTK_itembase.ID.pipeUpgrade) {
                            FTK_pipe.ID nextPipe = FTK_pipeDB.GetDB().GetNextPipe(_currentCow);
                            FTK_itembase.ID pipeItem;
                            if (nextPipe == FTK_pipe.ID.None) {
                                pipeItem = FTK_pipeDB.Get(_currentCow.m_CharacterStats.m_Pipe).m_PipeItem;
                            } else {
                                pipeItem = FTK_pipeDB.Get(nextPipe).m_PipeItem;
                            }

                            itemIcon = uiItemIcon.CreateInstance(this.m_ItemIconPrefab, pipeItem, _itemContainer, this, index);
                        } else {
                            itemIcon = uiItemIcon.CreateInstance(this.m_ItemIconPrefab, entry.Key, _itemContainer, this, index);
                        }

                        itemIcon.Setup(this);
                        SetItemAppearance(itemIcon);
                        itemIcon.transform.SetParent(listRootTransform, false);
                        itemIcon.transform.localScale = Vector3.one;
                        // index gives each created icon its position.
                        index++;
                    }
                }
            }
        }

        Changed();
    }

    /// <summary>
    /// Refreshes existing icons in place instead of recreating them, so icons are neither added for
    /// new items nor removed for items no longer in the container.
    /// </summary>
    public void LiveUpdateList(ItemContainer _itemContainer, CharacterOverworld _currentCow) {
        IuiItemContainerList iuiItemContainerList = (IuiItemContainerList)this;
        Transform listRootTransform = iuiItemContainerList.GetListRootTransform();
        foreach (Transform child in listRootTransform) {
            uiItemIcon itemIcon = child.GetComponent<uiItemIcon>();
            // Unity's bool conversion is false for children without a uiItemIcon.
            if ((bool)itemIcon) {
                if (FTK_itembase.IsPipeItem(FTK_itembase.GetEnum(itemIcon.m_ItemInfo.m_ID))) {
                    FTK_pipe.ID nextPipe = FTK_pipeDB.GetDB().GetNextPipe(_currentCow);
                    // With no next pipe, the icon keeps its current item.
                    if (nextPipe != FTK_pipe.ID.None) {
                        itemIcon.ChangeItemID(FTK_pipeDB.Get(nextPipe).m_PipeItem);
                    }
                }

                int itemCount = _itemContainer.GetItemCount(itemIcon.m_ItemName, null);
                itemIcon.m_CountText.text = itemCount.ToString();
                // Runs after the count text is set, so an override that writes m_CountText has the
                // last word.
                SetItemAppearance(itemIcon);
            }
        }

        Changed();
    }

    public void Changed() {
        if (this.ChangeEvent != null) {
            this.ChangeEvent();
        }
    }
}
