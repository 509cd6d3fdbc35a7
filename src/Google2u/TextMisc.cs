namespace Google2u
{
    /// <summary>
    /// A text table whose rows load from Google2u/TextMisc, created once.
    /// </summary>
    public sealed class TextMisc : TextTable
    {
        public static TextMisc Instance { get; } = new TextMisc();
    }
}
