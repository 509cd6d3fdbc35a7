using System;

namespace GridEditor
{
    /// <summary>
    /// A portrait that speaks messages, with the text keys of its lines.
    /// </summary>
    [Serializable]
    public class FTK_talkingHead : GEDataBase
    {
        public enum ID
        {
            None = -1,
        }

        public string m_ShipWrecked = string.Empty;
    }
}
