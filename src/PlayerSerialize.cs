using System;
using GridEditor;

/// <summary>
/// A saved character: its name, class and stats.
/// </summary>
[Serializable]
public class PlayerSerialize
{
    public string m_CharacterName;
    public FTK_playerGameStart.ID m_PlayerClass;
    public int m_PlayerLevel = 1;
    public int m_PlayerXP;
    public int m_Gold;
    public int m_MaxHealth;
    public int m_HealthCurrent;
    public int m_MaxFocus;
    public int m_FocusPoints;
}
