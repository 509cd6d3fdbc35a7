/*
 * Holds a slot output row with its one flag, m_CanFocus.
 */
using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_slotOutput : GEDataBase
    {
        public enum ID
        {
            None = -1,
            doorBash = 0,
            skilledDoorBash = 1,
        }

        public bool m_CanFocus;
    }
}
