/// <summary>
/// The encounter menu's panel for a mini encounter.
/// </summary>
public class MiniEncounterMenuBase : SubPanelBaseBase
{
}
