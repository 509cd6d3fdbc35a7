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
    }
}
