/// <summary>
/// The encounter menu's panel at a service or collection.
/// </summary>
public class uiServiceMenu : MiniEncounterMenuBase
{
}
