using System;

namespace GridEditor
{
    /// <summary>
    /// A game parameter the rules of a difficulty set and the house rules change.
    /// </summary>
    [Serializable]
    public class FTK_gameParams : GEDataBase
    {
        public enum ID
        {
            None = -1,
            chaosFrequency = 0,
            floodFrequency = 1,
            economyInflation = 2,
            goldMultiplier = 3,
            xpMultiplier = 4,
            lifePool = 5,
        }

        public string m_Display;
    }
}
