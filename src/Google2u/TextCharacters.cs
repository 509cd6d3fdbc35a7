namespace Google2u
{
    /// <summary>
    /// A text table whose rows load from Google2u/TextCharacters, created once.
    /// </summary>
    public sealed class TextCharacters : TextTable
    {
        public static TextCharacters Instance { get; } = new TextCharacters();
    }
}
