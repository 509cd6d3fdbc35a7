using GridEditor;

/// <summary>
/// A hex taken by chaos; the board holds as many as the chaos level asks for.
/// </summary>
public class MiniHexChaos : MiniHexHazard
{
    public override void Awake2()
    {
        base.Awake2();
        AppearHex(FTK_hexDecayTime.ID.VerySlow);
    }
}
