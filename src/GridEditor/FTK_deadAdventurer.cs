/*
 * Holds one dead-adventurer placement: art, map appearance, journal text, lore statistic, item
 * drops and where it may spawn. GetEnum turns a name into the matching ID for the table class,
 * falling back to None.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    [Serializable]
    public class FTK_deadAdventurer : GEDataBase
    {
        /// <summary>
        /// The table class casts these values to integer keys. They do not follow name order; for
        /// example, corpseF is 43, after backer35 at 42.
        /// </summary>
        public enum ID
        {
            None = -1, // SHARED
            corpseA = 0,
            corpseB = 1,
            corpseC = 2,
            corpseD = 3,
            corpseE = 4,
            corpseH = 5,
            backer0A = 6,
            backer0B = 7,
            backer1 = 8,
            backer2 = 9,
            backer3 = 10,
            backer4 = 11,
            backer5 = 12,
            backer6 = 13,
            backer7 = 14,
            backer8 = 15,
            backer9 = 16,
            backer10 = 17,
            backer11 = 18,
            backer12 = 19,
            backer13 = 20,
            backer14 = 21,
            backer15 = 22,
            backer16 = 23,
            backer17 = 24,
            backer18 = 25,
            backer19 = 26,
            backer20 = 27,
            backer21 = 28,
            backer22 = 29,
            backer23 = 30,
            backer24 = 31,
            backer25 = 32,
            backer26 = 33,
            backer27 = 34,
            backer28 = 35,
            backer29 = 36,
            backer30 = 37,
            backer31 = 38,
            backer32 = 39,
            backer33 = 40,
            backer34 = 41,
            backer35 = 42,
            corpseF = 43,
            corpseG = 44,
            backer36 = 45,
            backer37 = 46,
            backer38 = 47,
            backer39 = 48,
            backer40 = 49,
            corpseWaterA = 50,
        }

        /// <summary>
        /// Natural is an alias of Overworld and both are 0, so parsing either name yields the same
        /// value. Dungeon, Any and Ocean are 1, 2 and 3.
        /// </summary>
        public enum SpawnOption
        {
            Overworld,
            Natural = Overworld,
            Dungeon,
            Any,
            Ocean,
        }

        public bool m_Backer;  //Default = False
        public string m_Name;
        public GameObject m_ArtAsset;//Default = None
        public HexLand.Type m_AppearAs;
        public string m_JournalEntry;
        /// <summary>
        /// The attribute names the statistic table and its m_ID member; the field itself stores a
        /// plain string, not a typed ID.
        /// </summary>
        [LookupString(typeof(FTK_statisticDB), "m_ID", true)]
        public string m_LoreUnlock;//Default = None
        public FTK_enemyCombat.ItemDrops m_ItemDrops;

        /// <summary>
        /// Defaults to Any unless the row's data sets another option.
        /// </summary>
        public FTK_deadAdventurer.SpawnOption m_Spawn = FTK_deadAdventurer.SpawnOption.Any;


        public FTK_deadAdventurer()
            : base()
        {
        }

        /// <summary>
        /// The parse ignores case. An unmatched or null name logs a warning and returns None
        /// instead of throwing.
        /// </summary>
        public static FTK_deadAdventurer.ID GetEnum( string _id )
        {
            try
            {
                return (FTK_deadAdventurer.ID)System.Enum.Parse(typeof(FTK_deadAdventurer.ID), _id, true);
            }
            catch( ArgumentException xcp )
            {
                Debug.LogWarning( _id + "- not found in " + "FTK_deadAdventurer" );
                return FTK_deadAdventurer.ID.None;
            }
        }
    }
}
