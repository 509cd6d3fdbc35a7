/// <summary>
/// The encounter menu's panel at an enemy or enemy camp.
/// </summary>
public class uiEnemyPoiMenu : SubPanelBaseBase
{
}
