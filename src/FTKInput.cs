/*
 * Keeps a stack of input focuses, where the most recently set one is on top and counts as the
 * focus, plus an optional callback per focus that runs when it is closed. Initialize fetches the
 * Rewired system player and empties both collections, so it belongs before any focus is set. The
 * selected control is held in a static field and mirrored to Unity's EventSystem.
 */
using System;
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Routes the input to the focus on top of its stack and keeps the selected control.
/// </summary>
public class FTKInput : MonoBehaviour
{
    public enum InputMode
    {
        Menu,
        InGameUI,
    }

    static FTKInput gInstance;
    public static FTKInput Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<FTKInput>();
            }
            return gInstance;
        }
    }

    static FTKSelectable gSelected;

    public string m_MapDefault = "Default";
    public string m_MapSelectSlot = "SelectSlot";

    [NonSerialized]
    public Player m_SystemPlayer;
    [NonSerialized]
    public bool m_ControllerClicked;

    readonly List<FTKInputFocus> m_FocusStack = new List<FTKInputFocus>();
    readonly Dictionary<FTKInputFocus, Action> m_OnClose = new Dictionary<FTKInputFocus, Action>();

    public void Initialize()
    {
        m_SystemPlayer = ReInput.players.GetSystemPlayer();
        m_FocusStack.Clear();
        m_OnClose.Clear();
    }

    /// <summary>
    /// Puts _focus on top and shows it; _onClose runs when it is closed.
    /// </summary>
    public void SetFocus(FTKInputFocus _focus, FTKSelectable _selected, bool _pushed, Action _onClose = null, bool _keepSelection = false)
    {
        // Removing first keeps each focus in the stack once; setting an existing focus again moves
        // it to the top and replaces its close callback.
        m_FocusStack.Remove(_focus);
        m_FocusStack.Add(_focus);
        m_OnClose[_focus] = _onClose;
        _focus.gameObject.SetActive(true);
        if (_focus is uiScreen screen)
        {
            uiScreen.gCurrent = screen;
        }
        if (_selected != null)
        {
            SetSelected(_selected);
        }
    }

    public bool IsFocus(FTKInputFocus _focus)
    {
        // An empty stack has no focus, so this returns false rather than indexing out of range.
        return m_FocusStack.Count > 0 && m_FocusStack[m_FocusStack.Count - 1] == _focus;
    }

    public void Close(FTKInputFocus _focus)
    {
        m_FocusStack.Remove(_focus);
        Action onClose;
        // TryGetValue leaves onClose null for a focus that was never set, and the entry is removed
        // before the callback runs, so it is invoked at most once per SetFocus.
        m_OnClose.TryGetValue(_focus, out onClose);
        m_OnClose.Remove(_focus);
        if (_focus is uiScreen screen)
        {
            screen.OnClose();
        }
        onClose?.Invoke();
    }

    public void EnableMapping(Player _player, string _map, bool _enable)
    {
        _player.controllers.maps.SetMapsEnabled(_enable, _map);
    }

    public static FTKSelectable GetSelectable()
    {
        return gSelected;
    }

    public static void SetSelected(FTKSelectable _selectable)
    {
        gSelected = _selectable;
        if (EventSystem.current != null)
        {
            EventSystem.current.SetSelectedGameObject(_selectable != null ? _selectable.gameObject : null);
        }
    }
}
