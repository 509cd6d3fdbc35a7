/*
 * Holds the board's colour and timing settings on the scene's single component, which Instance
 * finds on first use and caches. The tints sit in a nested serializable group.
 */
using System;
using System.Collections.Generic;
using GridEditor;
using UnityEngine;

/// <summary>
/// Look and timing settings of the board: tints, day colours, icon and animation times.
/// </summary>
public class VisualParams : MonoBehaviour
{
    [Serializable]
    public class ColorTints
    {
        /// <summary>
        /// Holds one colour per character modifier type, used to look up that type's colour.
        /// </summary>
        public Dictionary<FTK_characterModifier.ModType, Color> m_CharacterModTypeColor = new Dictionary<FTK_characterModifier.ModType, Color>();
        public Color m_Gold;
        public Color m_StoryQuestColor;
    }

    private static VisualParams gVisualParams = null;
    public static VisualParams Instance
    {
        get
        {
            if (gVisualParams == null)
            {
                gVisualParams = UnityEngine.Object.FindObjectOfType<VisualParams>();
            }
            return gVisualParams;
        }
    }

    public ColorTints m_ColorTints;
    public Color m_NightColor;
    public Color m_DawnColor;
    public Color m_MidDayColor;
    public float m_CombatReviveLerpTime;
    public int m_NewQuestIconRound;
    public int m_NewShopIconRound;
}
