/*
 * Holds a character modifier as a map from skill to a fraction. GetModDisplay turns that map into
 * one percentage line per skill, coloured when asked. GetEnum turns an id name into an ID, falling
 * back to None with a warning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GridEditor
{
    /// <summary>
    /// A lasting change to a character (a sanctum's blessing, ...): what it adds to the character's skills.
    /// </summary>
    [Serializable]
    public class FTK_characterModifier : GEDataBase
    {
        public enum ID
        {
            None = -1,
            ForestSanctum = 0,
            ForestSanctumE = 1,
        }

        public enum ModType
        {
            StatMod,
            DefendAttackOther,
        }

        public Dictionary<FTK_weaponStats2.SkillType, float> m_StatMods = new Dictionary<FTK_weaponStats2.SkillType, float>();

        /// <summary>
        /// One line a skill, as "+5% awareness"; formatted lines are in the modifier colour.
        /// </summary>
        public static string GetModDisplay(FTK_characterModifier _modifier, bool _format)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<FTK_weaponStats2.SkillType, float> mod in _modifier.m_StatMods)
            {
                // The fraction is scaled to a whole percent; a minus sign comes from the number
                // itself. For example, 0.05 on awareness gives "+5% awareness", -0.1 gives "-10%
                // …", and 0 gives "+0% …".
                string line = (mod.Value >= 0 ? "+" : "") + Mathf.RoundToInt(mod.Value * 100) + "% " + mod.Key;
                // Every line takes the StatMod colour, whatever the skill.
                lines.Add(_format ? FTKUI.GetKeyInfoRichText(VisualParams.Instance.m_ColorTints.m_CharacterModTypeColor[ModType.StatMod], false, line) : line);
            }
            // A modifier with no skills gives an empty string, and there is no trailing newline.
            return string.Join("\n", lines);
        }

        public static FTK_characterModifier.ID GetEnum(string _id)
        {
            try
            {
                // The name is matched without regard to case, so "forestsanctum" gives
                // ForestSanctum.
                return (FTK_characterModifier.ID)System.Enum.Parse(typeof(FTK_characterModifier.ID), _id, true);
            }
            catch (ArgumentException xcp)
            {
                Debug.LogWarning(_id + "- not found in " + "FTK_characterModifier");
                return FTK_characterModifier.ID.None;
            }
        }
    }
}
