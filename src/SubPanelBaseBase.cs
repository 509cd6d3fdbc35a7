/*
 * GenerateMenu registers the panel as the menu's active one and builds its buttons from the menu's
 * default list. The buttons stay hidden until ZoomInFinished and are destroyed on Close. Each
 * button uses SendMessage to call the method named in its info on this GameObject. A button's
 * function name must therefore match a method on one of the object's components, such as Leave or
 * EndTurn here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An action panel of the encounter menu: its buttons show once the menu has zoomed in; leaving or
/// ending the turn closes the menu.
/// </summary>
public class SubPanelBaseBase : MonoBehaviour
{
    [Serializable]
    public class ButtonInfo
    {
        public string m_Display;
        public string m_Func;
    }

    public AkEventID m_EncounterSound = new AkEventID();
    public RectTransform m_ButtonRoot;
    public Button m_ButtonPrefab;
    [NonSerialized] public bool m_ZoomFinished;
    protected uiEncounterMenu m_EncounterMenu;
    List<Button> m_Buttons = new List<Button>();

    /// <summary>
    /// Calling this again without Close adds a second set of buttons, since the old ones stay in
    /// m_Buttons.
    /// </summary>
    public virtual void GenerateMenu(uiEncounterMenu _menu)
    {
        m_EncounterMenu = _menu;
        _menu.m_ActiveSubPanel = this;
        m_ZoomFinished = false;
        foreach (ButtonInfo info in _menu.m_DefaultButtons)
        {
            AddButton(info);
        }
        // The buttons stay hidden and the zoom flag stays cleared until ZoomInFinished sets both.
        m_ButtonRoot.gameObject.SetActive(false);
    }

    protected void AddButton(ButtonInfo _info)
    {
        Button button = Instantiate(m_ButtonPrefab);
        button.name = _info.m_Func;
        button.transform.SetParent(m_ButtonRoot);
        button.GetComponentInChildren<Text>(true).text = _info.m_Display;
        // The method is looked up by name when the button is clicked, not when the button is
        // built.
        button.onClick.AddListener(() => SendMessage(_info.m_Func));
        m_Buttons.Add(button);
    }

    public void ZoomInFinished()
    {
        m_ZoomFinished = true;
        m_ButtonRoot.gameObject.SetActive(true);
    }

    public void Close()
    {
        foreach (Button button in m_Buttons)
        {
            Destroy(button.gameObject);
        }
        m_Buttons.Clear();
        gameObject.SetActive(false);
    }

    public void SendSubPanelFinishedEvent()
    {
        m_EncounterMenu.m_MenuFSM.SendEvent("subPanelFinished");
    }

    public void Leave()
    {
        // Both Leave and EndTurn disable the menu before handing control back to it.
        m_EncounterMenu.DisableMenu();
        m_EncounterMenu.LeaveOrEndTurn();
    }

    public void EndTurn()
    {
        m_EncounterMenu.DisableMenu();
        m_EncounterMenu.EndTurn();
    }
}
