/*
 * Holds a realm row with the item ids its towns stock as staples, an empty array by default.
 */
using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_realm : GEDataBase
    {
        public enum ID
        {
            None = -1,
            Plains = 0,
            Forest = 1,
            Snow = 2,
            Coast = 3,
        }

        public FTK_itembase.ID[] m_TownStapleItems = new FTK_itembase.ID[0];
    }
}
