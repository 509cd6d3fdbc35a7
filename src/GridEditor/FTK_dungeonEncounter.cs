/*
 * Holds one dungeon's data: art, diorama and music, layout flags, possible mini encounters,
 * merchant shops, flavor enemies, and statistic names for achievements and lore. PropertyPage
 * attributes group the fields into named pages. LookupString attributes name the table whose m_ID
 * values each string refers to. GetEnum maps a dungeon name to its ID for the table class.
 */
using System;
using UnityEngine;

namespace GridEditor
{
    [Serializable]
    public class FTK_dungeonEncounter : GEDataBase
    {
        /// <summary>
        /// Names parse without regard to case, so "seacave" and "SeaCave" both give 10. Each number
        /// is the key the table class casts to.
        /// </summary>
        public enum ID
        {
            None = -1, // SHARED
            SnowCave = 0,
            WaterTemple = 1,
            MageDungeon = 2,
            Maze = 3,
            Mine = 4,
            LavaDungeon = 5,
            FloodedCrypt = 6,
            Harazuel = 7,
            BuriedTemple = 8,
            JungleTemple = 9,
            SeaCave = 10,
            Crypt = 11,
            Cave = 12,
            FireCave = 13,
            DemonCave = 14,
            LicheCrypt = 15,
            DragonTemple = 16,
            SnowMountain = 17,
            YetiCave = 18,
            HildebrantsCellar = 19,
            ForestPath = 20,
            Inferno = 21,
            Cavern = 22,
            WhaleDungeon = 23,
            SeaCave2 = 24,
            SeaKingQuest = 25,
        }

        /// <summary>
        /// Unlike ID, this enum starts at 0 with None, so SpecialEnemy is 3. No field in this class
        /// uses it.
        /// </summary>
        public enum DungeonSpecial
        {
            None,
            SpecialMiniEncounter,
            SpecialChest,
            SpecialEnemy
        }

        public GameObject m_ArtAsset;//Default = None
        public string m_DioramaCode;//Default = None
        public string m_MusicState;//Default = None

        [PropertyPage( "Flags" )]
        public bool m_GoesUp;				//Default = false
        [PropertyPage( "Flags" )]
        public bool m_AirDock;				//Default = false
        [PropertyPage( "Flags" )]
        public bool m_FindLock;				//Default = false
        [PropertyPage( "Flags" )]
        public MiniHexDungeon.DungeonType m_Type;
        [PropertyPage( "Flags" )]
        public HexLand.Type m_AppearAs;

        /// <summary>
        /// m_SpecialEncounter is kept apart from this list and defaults to None when the data
        /// leaves it out.
        /// </summary>
        [PropertyPage( "MiniEncounter" )]
        public FTK_dungeonMiniEncounter.ID[] m_PossibleEncounters;//Default = []
        [PropertyPage( "MiniEncounter" )]
        public FTK_dungeonMiniEncounter.ID m_SpecialEncounter = FTK_dungeonMiniEncounter.ID.None;//Default = None

        [PropertyPage( "Dungeon Merchant" )]
        public TownManager.ShopType[] m_Shops;//Default = []
        [PropertyPage( "Dungeon Merchant" )]
        public int[] m_ItemsPerShop;//Default = []

        /// <summary>
        /// The include list holds combat enemy IDs, while the exclude list holds crew IDs, so the
        /// two use different enums.
        /// </summary>
        [PropertyPage( "FlavorEnemies" )]
        public FTK_enemyCombat.ID[] m_EnemyInclude;//Default = []
        [PropertyPage( "FlavorEnemies" )]
        public FTK_enemyCrew.ID[] m_CrewExclude;//Default = []

        /// <summary>
        /// Defaults to None, so an encounter has no featured enemy unless its data sets one.
        /// </summary>
        [PropertyPage( "FlavorEnemies" )]
        public FTK_enemyCombat.ID m_FeaturedEnemy = FTK_enemyCombat.ID.None;

        [PropertyPage( "Achievements" )]
        [LookupString(typeof(FTK_achievementDB), "m_ID", true)]
        public string m_Achievement;//Default = None

        /// <summary>
        /// Unlike the neighbouring single statistic names, this holds several, one string per
        /// statistic.
        /// </summary>
        [PropertyPage( "Achievements" )]
        [LookupString( typeof( FTK_statisticDB ), "m_ID", true )]
        public string[] m_ClearedStats;//Default = []

        [PropertyPage("Achievements")]
        [LookupString(typeof(FTK_statisticDB), "m_ID", true)]
        public string m_LoreUnlock;//Default = None
        [PropertyPage("Achievements")]
        [LookupString(typeof(FTK_statisticDB), "m_ID", true)]
        public string m_TotalRooms;//Default = None
        [PropertyPage("Achievements")]
        [LookupString(typeof(FTK_statisticDB), "m_ID", true)]
        public string m_LevelDepth;//Default = None


        public FTK_dungeonEncounter()
            : base()
        {
        }

        /// <summary>
        /// The parse ignores case. An unmatched or null name logs a warning and returns None.
        /// </summary>
        public static FTK_dungeonEncounter.ID GetEnum( string _id )
        {
            try
            {
                return (FTK_dungeonEncounter.ID)System.Enum.Parse(typeof(FTK_dungeonEncounter.ID), _id, true);
            }
            catch( ArgumentException xcp )
            {
                Debug.LogWarning( _id + "- not found in " + "FTK_dungeonEncounter" );
                return FTK_dungeonEncounter.ID.None;
            }
        }
    }
}
