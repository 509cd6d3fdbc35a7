using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A list of a character's items; a right click on an icon opens the item popup menu for it.
/// </summary>
public class uiPlayerItemContainerBase : uiItemContainerBase
{
    [System.NonSerialized]
    public CharacterOverworld m_Owner;

    [System.NonSerialized]
    public Transform m_SelectableParent;

    protected override void Awake()
    {
        base.Awake();
        m_OnRightClickHandler = new uiItemContainerBase.OnItemClick(ShowPopupMenu);
    }

    public void ShowPopupMenu(uiItemIcon _itemIcon, PointerEventData _eventData)
    {
        FTKUI.Instance.m_PopupMenu.Show(_eventData.position, m_Owner, _itemIcon);
    }

    public virtual void OnLostFocus()
    {
    }
}
