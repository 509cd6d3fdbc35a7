/// <summary>
/// The encounter menu's panel at a dark carnival.
/// </summary>
public class uiCarnivalMenu : MiniEncounterMenuBase
{
}
