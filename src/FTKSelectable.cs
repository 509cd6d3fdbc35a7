using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A control that FTKInput can move the selection to.
/// </summary>
public class FTKSelectable : MonoBehaviour
{
    public Selectable m_UnitySelectable;

    public virtual void Select()
    {
        FTKInput.SetSelected(this);
    }

    public virtual void Deselect()
    {
    }
}
