/*
 * An enemy crew data entry whose ID enum only defines None, as -1.
 */
using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_enemyCrew : GEDataBase
    {
        public enum ID
        {
            None = -1,
        }
    }
}
