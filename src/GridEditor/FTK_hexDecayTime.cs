using System;

namespace GridEditor
{
    /// <summary>
    /// How long a point of interest takes to appear on its hex or to decay from it.
    /// </summary>
    [Serializable]
    public class FTK_hexDecayTime : GEDataBase
    {
        public enum ID
        {
            None = -1,
            VeryFast = 0,
            Fast = 1,
            Slow = 2,
            VerySlow = 3,
        }

        public float m_Seconds;
    }
}
