/*
 * Shows a container's items as one list of icons under m_ItemTarget, each icon carrying its count,
 * localized name and sprite from FTKHub's icon table. Awake wraps the inherited right-click
 * handler so a right click first selects the icon in m_uiPlayerInventory; hover enter selects and
 * hover exit deselects.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class uiInventoryListContainer : uiPlayerItemContainerBase, IuiItemContainerList {
	public uiPlayerInventory m_uiPlayerInventory;

	public Transform m_ItemTarget;

	private uiItemContainerBase.OnItemClick m_BaseRightClick;

	public new void Awake() {
		base.Awake();

		// Saved before reassignment; swapping these two lines would make OnRightClick call itself.
		m_BaseRightClick = m_OnRightClickHandler;
		m_OnRightClickHandler = new uiItemContainerBase.OnItemClick(OnRightClick);

		m_PointerHandler = new uiItemContainerBase.PointerHandler(PointerHandlerFunc);
	}

	public Transform GetListRootTransform() {
		return m_ItemTarget;
	}

	public override void SetItemAppearance(uiItemIcon _itemIcon) {
		base.SetItemAppearance(_itemIcon);
		_itemIcon.m_CountText.text = _itemIcon.GetItemCount().ToString();
		_itemIcon.m_NameText.text = _itemIcon.m_ItemInfo.GetLocalizedName();
		_itemIcon.m_Image.sprite = (Sprite)FTKHub.Instance.m_ItemIconTable[_itemIcon.m_ItemName];
	}

	public void OnRightClick(uiItemIcon _itemIcon, PointerEventData _eventData) {
		m_uiPlayerInventory.SelectItemIcon(_itemIcon);
		m_BaseRightClick(_itemIcon, _eventData);
	}

	public void PointerHandlerFunc(uiItemIcon _itemIcon, bool _enter) {
		if (_enter) {
			m_uiPlayerInventory.SelectItemIcon(_itemIcon);
		} else {
			m_uiPlayerInventory.DeselectItemIcon();
		}
	}
}
