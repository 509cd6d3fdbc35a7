/*
 * A dungeon mini-encounter data entry whose ID enum uses -1 for None.
 */
using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_dungeonMiniEncounter : GEDataBase
    {
        public enum ID
        {
            None = -1,
            DungeonMerchant,
        }
    }
}
