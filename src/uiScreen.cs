/*
 * Base for a screen that takes input focus when shown and runs m_Cancel when the cancel button is
 * pressed while it has focus. Close goes through FTKInput. OnClose clears the static current
 * screen only if it is this one, then hides the object.
 */
using System;
using UnityEngine;

/// <summary>
/// A front-end screen: one is current at a time, and the cancel input runs its m_Cancel.
/// </summary>
public class uiScreen : FTKInputFocus
{
    public static uiScreen gCurrent;

    public Transform m_SelectableParent;
    public Action m_Cancel;

    public virtual void Show()
    {
        UpdateSelectables();
        FTKInput.Instance.SetFocus(this, m_FirstSelected, true, null, false);
    }

    public static void CloseCurrent()
    {
        if (gCurrent != null)
        {
            gCurrent.Close();
        }
    }

    public void Close()
    {
        FTKInput.Instance.Close(this);
    }

    public virtual void OnClose()
    {
        if (gCurrent == this)
        {
            gCurrent = null;
        }
        gameObject.SetActive(false);
    }

    public void UpdateSelectables()
    {
        m_Selectables.Clear();
        // Falls back to this object's own children when no parent is set.
        m_Selectables.AddRange((m_SelectableParent != null ? m_SelectableParent : transform).GetComponentsInChildren<FTKSelectable>());
    }

    protected virtual void Update()
    {
        if (FTKInput.Instance.IsFocus(this) && FTKInput.Instance.m_SystemPlayer != null && FTKInput.Instance.m_SystemPlayer.GetButtonDown("Cancel") && m_Cancel != null)
        {
            m_Cancel();
        }
    }
}
