namespace Google2u
{
    /// <summary>
    /// A table row that exposes its English text through _EN.
    /// </summary>
    public interface IGoogle2uRow
    {
        string _EN { get; }
    }
}
