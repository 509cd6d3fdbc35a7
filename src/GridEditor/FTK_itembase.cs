using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_itembase : GEDataBase
    {
        public enum ID
        {
            None = -1,
        }
    }
}
