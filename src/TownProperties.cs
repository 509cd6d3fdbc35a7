using System;

/// <summary>
/// Settings of one town kept in the game definition.
/// </summary>
[Serializable]
public class TownProperties
{
    public int m_SideQuestsAvailable;
}
