/*
 * Holds a talking head's text keys and portrait, localizes its name and title on request, and
 * parses ids into its enum, logging and falling back to None when nothing matches.
 */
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
            narrator = 0,
            ForestSanctum = 1,
            PlainsStoneHero = 2,
        }

        /// <summary>
        /// These string fields hold text keys, not shown text, and only the name and title have
        /// localizing getters here.
        /// </summary>
        public string m_ShipWrecked = string.Empty;
        public string m_RevealCultDevice = string.Empty;
        public string m_DisplayName = string.Empty;
        public string m_DisplayTitle = string.Empty;
        public UnityEngine.Sprite m_Portrait;

        public string GetDisplayName()
        {
            // Each call looks the key up again through FTKHub.Localized with the Google2u.TextMisc
            // table, and nothing is cached.
            return FTKHub.Localized<Google2u.TextMisc>(m_DisplayName);
        }

        public string GetDisplayTitle()
        {
            return FTKHub.Localized<Google2u.TextMisc>(m_DisplayTitle);
        }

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
