using System.Collections.Generic;
using GridEditor;

/// <summary>
/// Items and how many of each; listeners hear of every change.
/// </summary>
public class ItemContainer
{
    public delegate void OnChange();

    public Dictionary<FTK_itembase.ID, int> m_CountDictionary = new Dictionary<FTK_itembase.ID, int>();

    public PlayerInventory.ContainerID m_ContainerID;

    public event ItemContainer.OnChange ChangeEvent;

    public ItemContainer()
    {
    }

    public ItemContainer(PlayerInventory.ContainerID _id)
    {
        m_ContainerID = _id;
    }

    public void Add(FTK_itembase.ID _item, int _count)
    {
        m_CountDictionary[_item] = GetItemCount(_item) + _count;
        Changed();
    }

    /// <summary>
    /// Takes one away; the item leaves the container with its last one.
    /// </summary>
    public void Remove(FTK_itembase.ID _item)
    {
        int count = GetItemCount(_item) - 1;
        if (count > 0)
        {
            m_CountDictionary[_item] = count;
        }
        else
        {
            m_CountDictionary.Remove(_item);
        }
        Changed();
    }

    public bool ContainsKey(FTK_itembase.ID _item)
    {
        return m_CountDictionary.ContainsKey(_item);
    }

    public bool IsEmpty()
    {
        foreach (int count in m_CountDictionary.Values)
        {
            if (count > 0)
            {
                return false;
            }
        }
        return true;
    }

    public int GetItemCount(FTK_itembase.ID _item)
    {
        int count;
        return m_CountDictionary.TryGetValue(_item, out count) ? count : 0;
    }

    /// <summary>
    /// The count is the same whichever character asks; a pipe not held as itself counts the pipe
    /// upgrades held, as a market stocks its pipe.
    /// </summary>
    public int GetItemCount(FTK_itembase.ID _item, CharacterOverworld _cow)
    {
        if (!ContainsKey(_item) && FTK_itembase.IsPipeItem(_item))
        {
            return GetItemCount(FTK_itembase.ID.pipeUpgrade);
        }
        return GetItemCount(_item);
    }

    void Changed()
    {
        if (ChangeEvent != null)
        {
            ChangeEvent();
        }
    }
}
