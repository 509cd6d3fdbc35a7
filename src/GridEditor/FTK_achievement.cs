/*
 * An achievement data entry whose ID enum uses -1 for None.
 */
using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_achievement : GEDataBase
    {
        public enum ID
        {
            None = -1,
            ACH_REVIVE = 0,
        }
    }
}
