/// <summary>
/// Marks a field that reaches the other clients only when SyncMember names it.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class ExplicitSync : System.Attribute
{
}
