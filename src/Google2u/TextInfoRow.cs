namespace Google2u
{
    /// <summary>
    /// A TextInfo row, holding its id and its English text.
    /// </summary>
    public class TextInfoRow : IGoogle2uRow
    {
        public string _ID { get; set; }
        public string _EN { get; set; }
    }
}
