using UnityEngine;

/// <summary>
/// One equipment slot of a character: the item worn there, if any.
/// </summary>
public class uiInventory1ItemContainer : uiPlayerItemContainerBase, IuiItemContainerList
{
    public PlayerInventory.ContainerID m_ContainerID;

    public Transform m_ItemTarget;

    public Transform GetListRootTransform()
    {
        return m_ItemTarget;
    }

    public override void SetItemAppearance(uiItemIcon _itemIcon)
    {
        base.SetItemAppearance(_itemIcon);
        _itemIcon.m_NameText.text = _itemIcon.m_ItemInfo.GetLocalizedName();
        _itemIcon.m_Image.sprite = (Sprite)FTKHub.Instance.m_ItemIconTable[_itemIcon.m_ItemName];
    }
}
