/// <summary>
/// The encounter menu's panel at a dead adventurer's remains.
/// </summary>
public class uiDeadAdventurerPoiMenu : SubPanelBaseBase
{
}
