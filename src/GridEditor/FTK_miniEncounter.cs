using System;

namespace GridEditor
{
    /// <summary>
    /// A small encounter on the board; TrainerType names the defences and pools a trainer raises.
    /// </summary>
    [Serializable]
    public class FTK_miniEncounter : GEDataBase
    {
        public enum ID
        {
            None = -1,
            CultDeviceA = 0,
            CultDeviceB = 1,
            fairyFountain = 2,
            LoreStoreStore = 3,
            VexorStatue = 4,
            DarkCarnival = 5,
            GamblingDen = 6,
            WishingWell = 7,
        }

        /// <summary>
        /// Where the encounter may be spawned by the game on its own; None means only where it is placed.
        /// </summary>
        public enum SpawnOption
        {
            None,
            Natural,
        }

        public enum TrainerType
        {
            PhysDef,
            MagDef,
            Evade,
            MaxHP,
            MaxFocus,
        }

        public bool m_NeverDestroy;
        public bool m_DestroyOnLeave;
        public SpawnOption m_Spawn;
        public float m_KnownChance;
        public bool m_OncePerSession;
        public AkEventID m_EnterPoiEvent = new AkEventID();
        public UnityEngine.GameObject m_ArtAsset;
        public bool m_TestSkill;
        public bool m_Service;
        public bool m_Collect;
        public FTK_slotOutput.ID m_SlotRoll = FTK_slotOutput.ID.None;
    }
}
