using System;
using System.Collections.Generic;
using GridEditor;

namespace FTKItemName
{
    /// <summary>
    /// What using an item does: by default what its entry says (health, focus, a cure), and the item
    /// is used up. An item with rules of its own has a class of its name in this namespace.
    /// </summary>
    public class FTKItem
    {
        static Dictionary<FTK_itembase.ID, FTKItem> gItems = new Dictionary<FTK_itembase.ID, FTKItem>();

        public FTK_itembase.ID m_ID;

        public static FTKItem Get(FTK_itembase.ID _id)
        {
            FTKItem item;
            if (!gItems.TryGetValue(_id, out item))
            {
                Type type = Type.GetType(typeof(FTKItem).Namespace + "." + _id);
                item = type != null && typeof(FTKItem).IsAssignableFrom(type) ? (FTKItem)Activator.CreateInstance(type) : new FTKItem();
                item.m_ID = _id;
                gItems[_id] = item;
            }
            return item;
        }

        public FTK_itembase GetEntry()
        {
            return FTK_itembase.GetItemBase(m_ID);
        }

        public virtual bool CanUse(CharacterOverworld _cow, bool _inCombat)
        {
            return GetEntry().m_Useable;
        }

        public virtual void OnUse(CharacterOverworld _cow, PlayerInventory.ContainerID _container)
        {
            FTK_itembase entry = GetEntry();
            if (entry._heal > 0)
            {
                _cow.m_CharacterStats.GainSpecificHealth(entry._heal, true, false);
            }
            if (entry._focus > 0)
            {
                _cow.m_CharacterStats.UpdateFocusPoints(entry._focus, true);
            }
            if (entry._cure)
            {
                _cow.m_CharacterStats.SetPoison(0, true, false);
            }
            _cow.RemoveItem(_container, m_ID);
        }
    }
}
