using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_enemyCombat : GEDataBase
    {
        public enum ID
        {
            None = -1,
        }

        public enum DestroyHex
        {
            None,
        }

        [Serializable]
        public class ItemDrops
        {
        }
    }
}
