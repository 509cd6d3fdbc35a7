/// <summary>
/// The encounter menu's panel at a gambling den.
/// </summary>
public class uiGambleDenMenu : MiniEncounterMenuBase
{
}
