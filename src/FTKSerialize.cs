/// <summary>
/// Marks a field that is written with the object's state and sent to the other clients.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class FTKSerialize : System.Attribute
{
}
