/*
 * Finds the scene's bug form on first use and caches it. Showing the form activates the system
 * dialog's object, then calls the given callback at once.
 */
using System;
using UnityEngine;

/// <summary>
/// The bug report form.
/// </summary>
public class SerializeGO : MonoBehaviour
{
    static SerializeGO gInstance;
    public static SerializeGO Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<SerializeGO>();
            }
            return gInstance;
        }
    }

    public void ShowBugForm(Action _onShown)
    {
        uiSystemDialog.Instance.gameObject.SetActive(true);
        _onShown();
    }
}
