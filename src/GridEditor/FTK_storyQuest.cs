using System;

namespace GridEditor
{
    /// <summary>
    /// A story quest row; DestinationRealmType says how a quest's destination realm is chosen.
    /// </summary>
    [Serializable]
    public class FTK_storyQuest : GEDataBase
    {
        public enum DestinationRealmType
        {
            Specified,
        }
    }
}
