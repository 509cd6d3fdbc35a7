/*
 * A text table whose rows load from Google2u/BoatDockNames, created once.
 */
namespace Google2u
{
    public sealed class BoatDockNames : TextTable
    {
        public static BoatDockNames Instance { get; } = new BoatDockNames();
    }
}
