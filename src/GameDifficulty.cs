using System;
using System.Linq;
using Google2u;
using GridEditor;

/// <summary>
/// One difficulty of a game definition: its name, its rules (the house rules start from these) and its
/// respawn and shop values.
/// </summary>
[Serializable]
public class GameDifficulty
{
    public enum DifficultyType
    {
        Easy,
        Medium,
        Hard,
    }

    public string m_DisplayName;
    public GameFlow.Rules2 m_Rules = new GameFlow.Rules2();
    public float m_TownRespawnXpLoss;
    public float m_ReviveMaxHealthGain;
    public int m_ReviveFocusGain;
    public bool m_AllowCultDeviceReveal;
    public float m_ChaosHexesMultiplier = 1.0f;
    public FTK_itembase.ID[] m_TownStaples = new FTK_itembase.ID[0];

    public static DifficultyType ConvertDiffType(int _value)
    {
        return (DifficultyType)_value;
    }

    /// <summary>
    /// The difficulty's name, marked custom when the given rules differ from its own.
    /// </summary>
    public string GetDisplayName(GameFlow.Rules2 _rules = null)
    {
        string display = FTKHub.Localized<TextMenu>(m_DisplayName);
        return IsHouseRules(_rules) ? display + " (" + FTKHub.Localized<TextMenu>("STR_custom") + ")" : display;
    }

    public string GetDiffDescription(DifficultyType _type, GameFlow.Rules2 _rules)
    {
        return FTKHub.Localized<TextMenu>(IsHouseRules(_rules) ? "STR_gameDefInfoHouseRules" : "STR_Diff" + _type);
    }

    /// <summary>
    /// One line per rule: its name and the value the rules give it.
    /// </summary>
    public string GetDynamicDifficultyText(GameFlow.Rules2 _rules)
    {
        return string.Join("\n", _rules.m_Params.Select(_param => FTKHub.Localized<TextMenu>(FTK_gameParamsDB.Get(_param.Key).m_Display) + ": " + _param.Value));
    }

    bool IsHouseRules(GameFlow.Rules2 _rules)
    {
        return _rules != null
            && (_rules.m_Params.Count != m_Rules.m_Params.Count
                || _rules.m_Params.Any(_param => !m_Rules.m_Params.TryGetValue(_param.Key, out float own) || own != _param.Value));
    }
}
