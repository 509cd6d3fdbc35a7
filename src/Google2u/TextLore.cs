namespace Google2u
{
    /// <summary>
    /// A text table whose rows load from Google2u/TextLore, created once.
    /// </summary>
    public sealed class TextLore : TextTable
    {
        public static TextLore Instance { get; } = new TextLore();
    }
}
