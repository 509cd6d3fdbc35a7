using System;

/// <summary>
/// Which towns offer a staple side quest of the game definition.
/// </summary>
[Serializable]
public class StapleQuestProperties
{
    public enum AssignTo
    {
        All,
        Capitals,
        NonCapitals,
        Random,
    }

    public AssignTo m_AssignTo;
}
