/// <summary>
/// A single static switch, Auto, false until some code sets it.
/// </summary>
public static class CombatAutomation
{
    public static bool Auto;
}
