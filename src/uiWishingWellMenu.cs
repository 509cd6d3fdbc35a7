/// <summary>
/// The encounter menu's panel at a wishing well.
/// </summary>
public class uiWishingWellMenu : MiniEncounterMenuBase
{
}
