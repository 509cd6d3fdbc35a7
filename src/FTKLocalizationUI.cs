/// <summary>
/// Holds the enum of text table names; None is its default.
/// </summary>
public class FTKLocalizationUI
{
    public enum TableName
    {
        None,
        TextMenu,
    }
}
