namespace Google2u
{
    /// <summary>
    /// The row type TextTable keys by _ID, holding English text in _EN.
    /// </summary>
    public class TextRow : IGoogle2uRow
    {
        public string _ID { get; set; }
        public string _EN { get; set; }
    }
}
