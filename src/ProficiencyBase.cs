/// <summary>
/// A proficiency a character holds; its category names what it guards against.
/// </summary>
public class ProficiencyBase
{
    public enum Category
    {
        Poison,
    }
}
