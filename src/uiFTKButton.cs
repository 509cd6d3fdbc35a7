/// <summary>
/// Adds nothing to FTKSelectable; the choose-reward button derives from it.
/// </summary>
public class uiFTKButton : FTKSelectable
{
}
