/*
 * Item rarity levels, keyed by an ID enum that uses -1 for None.
 */
using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_itemRarityLevel : GEDataBase
    {
        public enum ID
        {
            None = -1,
            common,
            uncommon,
            rare,
            quest,
        }
    }
}
