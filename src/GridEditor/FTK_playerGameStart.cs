using System;

namespace GridEditor
{
    [Serializable]
    public class FTK_playerGameStart : GEDataBase
    {
        public enum ID
        {
            None = -1,
            blacksmith = 0,
            hunter = 1,
            scholar = 2,
        }

        public enum SkinType
        {
            Male,
            Female,
        }
    }
}
