using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of selectables that takes the input while it has the focus.
/// </summary>
public class FTKInputFocus : MonoBehaviour
{
    public FTKInput.InputMode m_InputMode;
    public FTKSelectable m_FirstSelected;
    public List<FTKSelectable> m_Selectables = new List<FTKSelectable>();
    public List<CanvasGroupID> m_SetNonInteract = new List<CanvasGroupID>();
    [System.NonSerialized]
    public System.Action m_Cancel;

    public void AddSelectables(FTKSelectable _selectable)
    {
        m_Selectables.Add(_selectable);
    }

    public void Close()
    {
        FTKInput.Instance.Close(this);
    }
}
