namespace Google2u
{
    /// <summary>
    /// A text table whose rows load from Google2u/TextLoreStore, created once.
    /// </summary>
    public sealed class TextLoreStore : TextTable
    {
        public static TextLoreStore Instance { get; } = new TextLoreStore();
    }
}
