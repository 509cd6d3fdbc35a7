/*
 * Declares a row type whose ID enum holds only None.
 */
using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_proficiencyTable : GEDataBase
    {
        public enum ID
        {
            None = -1,
        }
    }
}
