using System;

namespace GridEditor
{
    /// <summary>
    /// A set of enemies a quest's encounters draw from.
    /// </summary>
    [Serializable]
    public class FTK_enemySet : GEDataBase
    {
        public enum ID
        {
            None = -1,
        }
    }
}
