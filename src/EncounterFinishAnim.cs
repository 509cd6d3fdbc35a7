/// <summary>
/// The finishing animations an encounter can use; None is the default value.
/// </summary>
public enum EncounterFinishAnim
{
    None,
    Scatter,
    FinishMovement,
    SnapDeath,
}
