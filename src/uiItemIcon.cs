/*
 * CreateInstance builds an icon bound to an item container and to the list UI that draws it. Setup
 * later copies the list's click handler, which OnPointerClick forwards to. Count and appearance
 * are read from the container and the list at call time and are not stored on the icon. The static
 * helpers set explicit Unity navigation links between any two components that carry a Selectable.
 */
using GridEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An item's icon in the inventories: the item, its count in its container, and the list it is shown
/// in, which a click is passed to; its statics link selectables for pad and key navigation.
/// </summary>
public class uiItemIcon : MonoBehaviour, IPointerClickHandler
{
    public enum NavDir
    {
        up,
        down,
        left,
        right,
    }

    public Text m_NameText;
    public Text m_CountText;
    public Image m_Image;

    [System.NonSerialized]
    public FTK_itembase.ID m_ItemName = FTK_itembase.ID.None;
    [System.NonSerialized]
    public FTK_itembase m_ItemInfo;

    ItemContainer m_Container;
    uiItemContainerBase m_UIContainer;
    uiItemContainerBase.OnItemClick m_OnClickHandler;

    /// <summary>
    /// The icon is instantiated with no parent, so the caller must place it in its list.
    /// </summary>
    public static uiItemIcon CreateInstance(uiItemIcon _prefab, FTK_itembase.ID _item, ItemContainer _container, uiItemContainerBase _uiContainer, int _index)
    {
        uiItemIcon icon = Instantiate(_prefab);
        icon.m_Container = _container;
        icon.m_UIContainer = _uiContainer;
        icon.ChangeItemID(_item);
        return icon;
    }

    /// <summary>
    /// Clicks on the icon go to the list's click handler from now on.
    /// </summary>
    public void Setup(uiItemContainerBase _uiContainer)
    {
        // The delegate is copied at call time, so a later change to the list's handler reaches
        // this icon only when Setup runs again.
        m_OnClickHandler = _uiContainer.m_OnClickHandler;
    }

    public void ChangeItemID(FTK_itembase.ID _item)
    {
        m_ItemName = _item;
        m_ItemInfo = FTK_itembase.GetItemBase(_item);
    }

    public int GetItemCount()
    {
        // The count is asked from the container on every call rather than cached, so it reflects
        // the container as it is now.
        return m_Container.GetItemCount(m_ItemName, null);
    }

    public PlayerInventory.ContainerID GetContainerID()
    {
        return m_Container.m_ContainerID;
    }

    public uiItemContainerBase GetUIContainer()
    {
        return m_UIContainer;
    }

    public void UpdateItemCount()
    {
        // The list redraws the icon; in an equipment slot, for example, that sets the name text
        // and the sprite.
        m_UIContainer.SetItemAppearance(this);
    }

    public void OnPointerClick(PointerEventData _eventData)
    {
        // Clicks that arrive before Setup has run are ignored, because no handler is set yet.
        if (m_OnClickHandler != null)
        {
            m_OnClickHandler(this, _eventData);
        }
    }

    public static void SetNavigate(Component _from, NavDir _dir, Component _to)
    {
        // A null source, or a source without a Selectable, makes the call do nothing.
        Selectable from = _from != null ? _from.GetComponent<Selectable>() : null;
        if (from == null)
        {
            return;
        }
        // A null or non-selectable target is still written, which clears that direction's link.
        Selectable to = _to != null ? _to.GetComponent<Selectable>() : null;
        // Navigation is a struct, so it is copied, edited and written back at the end; editing
        // from.navigation in place would not stick. Explicit mode turns off automatic navigation,
        // and directions not set here keep whatever explicit targets were already stored.
        Navigation nav = from.navigation;
        nav.mode = Navigation.Mode.Explicit;
        switch (_dir)
        {
            case NavDir.up: nav.selectOnUp = to; break;
            case NavDir.down: nav.selectOnDown = to; break;
            case NavDir.left: nav.selectOnLeft = to; break;
            case NavDir.right: nav.selectOnRight = to; break;
        }
        from.navigation = nav;
    }

    public static void SetNavigatePairUpDown(Component _up, Component _down)
    {
        // Links both ways. With a above b, pressing down on a selects b, and pressing up on b
        // selects a.
        SetNavigate(_up, NavDir.down, _down);
        SetNavigate(_down, NavDir.up, _up);
    }

    public static void SetNavigatePairLeftRight(Component _left, Component _right)
    {
        // Links both ways, so right from the left item and left from the right item reach each
        // other.
        SetNavigate(_left, NavDir.right, _right);
        SetNavigate(_right, NavDir.left, _left);
    }
}
