using System.Collections.Generic;
using GridEditor;
using UnityEngine;

/// <summary>
/// A character's items: the backpack, the equipment slots, what is hidden, and who can take an item.
/// </summary>
public partial class CharacterOverworld
{
    [System.NonSerialized]
    public PlayerInventory m_PlayerInventory = new PlayerInventory();
    [System.NonSerialized]
    public List<FTK_itembase.ID> m_QuickItems = new List<FTK_itembase.ID>();
    [System.NonSerialized]
    public bool m_HideArmor;
    [System.NonSerialized]
    public bool m_HideHelmet;

    Texture m_PortraitTexture;

    public void RemoveItem(PlayerInventory.ContainerID _container, FTK_itembase.ID _item)
    {
        m_PlayerInventory.Get(_container).Remove(_item);
    }

    /// <summary>
    /// Takes the item from the backpack into its slot; what the slot held goes back to the backpack.
    /// </summary>
    public void EquipItem(FTK_itembase.ID _item, bool _notify)
    {
        RemoveItemFromBackpack(_item);
        PutInSlot(_item);
    }

    public void UnequipItem(FTK_itembase.ID _item, bool _toBackpack)
    {
        RemoveItem(PlayerInventory.GetEquipSlot(FTK_itembase.GetItemBase(_item).m_ObjectType), _item);
        if (_toBackpack)
        {
            AddItemToBackpack(_item, false);
        }
    }

    void PutInSlot(FTK_itembase.ID _item)
    {
        ItemContainer slot = m_PlayerInventory.Get(PlayerInventory.GetEquipSlot(FTK_itembase.GetItemBase(_item).m_ObjectType));
        foreach (FTK_itembase.ID worn in new List<FTK_itembase.ID>(slot.m_CountDictionary.Keys))
        {
            slot.Remove(worn);
            AddItemToBackpack(worn, false);
        }
        slot.Add(_item, 1);
    }

    public void ToggleHideItem(FTK_itembase.ObjectType _type)
    {
        if (_type == FTK_itembase.ObjectType.armor)
        {
            m_HideArmor = !m_HideArmor;
        }
        else if (_type == FTK_itembase.ObjectType.helmet)
        {
            m_HideHelmet = !m_HideHelmet;
        }
    }

    /// <summary>
    /// The characters on this one's hex, who can trade with it.
    /// </summary>
    public List<CharacterOverworld> GetLinkedPlayers(bool _includeSelf)
    {
        return FTKHub.Instance.m_CharacterOverworlds.FindAll(_cow => _cow.m_HexLand == m_HexLand && (_includeSelf || _cow != this));
    }

    public Texture GetPortraitTexture()
    {
        if (m_PortraitTexture == null)
        {
            m_PortraitTexture = new Texture { name = name + "Portrait" };
        }
        return m_PortraitTexture;
    }
}
