namespace Google2u
{
    /// <summary>
    /// Looks up a table row by id; TextTable returns null when it has none.
    /// </summary>
    public interface IGoogle2uDB
    {
        IGoogle2uRow GetGenRow(string in_RowString);
    }
}
