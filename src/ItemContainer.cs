using System.Collections.Generic;
using GridEditor;

/// <summary>
/// Items and how many of each.
/// </summary>
public class ItemContainer
{
    readonly Dictionary<FTK_itembase.ID, int> m_Items = new Dictionary<FTK_itembase.ID, int>();

    public void Add(FTK_itembase.ID _item, int _count)
    {
        m_Items[_item] = GetItemCount(_item) + _count;
    }

    public int Count
    {
        get { return m_Items.Count; }
    }

    public IEnumerable<FTK_itembase.ID> Items
    {
        get { return m_Items.Keys; }
    }

    public bool ContainsKey(FTK_itembase.ID _item)
    {
        return m_Items.ContainsKey(_item);
    }

    public int GetItemCount(FTK_itembase.ID _item)
    {
        int count;
        return m_Items.TryGetValue(_item, out count) ? count : 0;
    }
}
