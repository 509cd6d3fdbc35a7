using UnityEngine;

/// <summary>
/// A control that shows its tooltip when focused, while tooltips may be focused at all.
/// </summary>
public class uiToolTipFocusable : MonoBehaviour
{
    public static bool gCanFocus = true;
}
