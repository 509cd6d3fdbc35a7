/// <summary>
/// The encounter menu's panel at a skill test.
/// </summary>
public class uiSkillTestMenu : MiniEncounterMenuBase
{
}
