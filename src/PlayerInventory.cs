using System.Collections.Generic;
using GridEditor;

/// <summary>
/// A character's items: the backpack and one container for each equipment slot.
/// </summary>
public class PlayerInventory
{
    public enum ContainerID
    {
        Backpack,
        RightHand,
        LeftHand,
        Head,
        Body,
        Foot,
        Neck,
        Trinket,
    }

    Dictionary<ContainerID, ItemContainer> m_Containers = new Dictionary<ContainerID, ItemContainer>();

    public PlayerInventory()
    {
        foreach (ContainerID id in System.Enum.GetValues(typeof(ContainerID)))
        {
            m_Containers[id] = new ItemContainer(id);
        }
    }

    public ItemContainer Get(ContainerID _id)
    {
        return m_Containers[_id];
    }

    /// <summary>
    /// The slot an item of this kind is worn in; anything else goes in the backpack.
    /// </summary>
    public static ContainerID GetEquipSlot(FTK_itembase.ObjectType _type)
    {
        switch (_type)
        {
            case FTK_itembase.ObjectType.weapon: return ContainerID.RightHand;
            case FTK_itembase.ObjectType.shield: return ContainerID.LeftHand;
            case FTK_itembase.ObjectType.helmet: return ContainerID.Head;
            case FTK_itembase.ObjectType.armor: return ContainerID.Body;
            case FTK_itembase.ObjectType.boots: return ContainerID.Foot;
            case FTK_itembase.ObjectType.necklace: return ContainerID.Neck;
            case FTK_itembase.ObjectType.trinket: return ContainerID.Trinket;
        }
        return ContainerID.Backpack;
    }

    /// <summary>
    /// Pipes are fitted straight from the shop or the backpack without taking a slot's item back.
    /// </summary>
    public static bool CanForceEquip(FTK_itembase.ID _id)
    {
        return FTK_itembase.IsPipeItem(_id);
    }
}
