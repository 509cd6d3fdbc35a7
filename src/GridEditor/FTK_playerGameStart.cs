/*
 * Holds the starting health, focus, gold and level of a row keyed by its ID, and the level is 1
 * unless the row sets another.
 */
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

        public int m_MaxHealth;
        public int m_MaxFocus;
        public int m_Gold;
        public int m_Level = 1;
    }
}
