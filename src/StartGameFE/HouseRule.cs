/*
 * A start-menu screen that adds nothing to uiScreen's own behaviour.
 */
namespace StartGameFE
{
    public class HouseRule : uiScreen
    {
    }
}
