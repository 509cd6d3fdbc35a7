/*
 * Declares the achievement table class, which has no members.
 */
namespace GridEditor
{
    public class FTK_achievementDB
    {
    }
}
