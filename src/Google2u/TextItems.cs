namespace Google2u
{
    /// <summary>
    /// A text table whose rows load from Google2u/TextItems, created once.
    /// </summary>
    public sealed class TextItems : TextTable
    {
        public static TextItems Instance { get; } = new TextItems();
    }
}
