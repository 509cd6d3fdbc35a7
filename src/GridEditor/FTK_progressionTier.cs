/*
 * Declares a row type whose ID enum names three tiers besides None.
 */
using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_progressionTier : GEDataBase
    {
        public enum ID
        {
            None = -1,
            tier1 = 0,
            tier2 = 1,
            tier3 = 2,
        }
    }
}
