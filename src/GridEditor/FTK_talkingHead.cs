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
        public string m_RevealCultDevice = string.Empty;

        public static FTK_talkingHead.ID GetEnum(string _id)
        {
            try
            {
                return (FTK_talkingHead.ID)System.Enum.Parse(typeof(FTK_talkingHead.ID), _id, true);
            }
            catch (System.ArgumentException)
            {
                UnityEngine.Debug.LogWarning(_id + "- not found in " + "FTK_talkingHead");
                return FTK_talkingHead.ID.None;
            }
        }
    }
}
