using System.Collections.Generic;
using FullInspector;
using UnityEngine;

/// <summary>
/// The character creation screen: one create panel a player slot.
/// </summary>
public class uiCharacterCreateRoot : MonoBehaviour
{
    public uiQuickPlayerCreate m_CreateUIPrefab;
    public Transform[] m_CreateUITargets;
    public Transform m_UIRoot;
    public uiDidYouKnow m_DidyYouKnow;
    public FTKSelectable m_StartButton;
    public FTKSelectable m_BackButton;
    public FTKSelectable m_RandomizeButton;
    public Transform m_CoopButtons;
    public Transform m_OneCharacterWarning;
    public GameObject m_PressSpacePrompt;
    public List<FTKSelectable> m_Selectables = new List<FTKSelectable>();

    public void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// A slot's create panel on the slot's place, named and registered with the title screen.
    /// </summary>
    public uiQuickPlayerCreate CreateUI(int _slot, string _name, string _serializedData)
    {
        uiQuickPlayerCreate ui = Instantiate(m_CreateUIPrefab, m_CreateUITargets[_slot], false);
        ui.m_TurnIndex = _slot;
        ui.m_SerializedData = _serializedData;
        if (!string.IsNullOrEmpty(_serializedData))
        {
            ui.m_PlayerClass = SerializationHelpers.DeserializeFromContent<PlayerSerialize, FullSerializerSerializer>(_serializedData).m_PlayerClass;
        }
        ui.m_PlayerNameInput.text = _name;
        ui.UpdateDisplay();
        uiStartGame.Instance.RegisterUI(ui);
        return ui;
    }

    public void RemoveFromSelectable(FTKSelectable _selectable)
    {
        m_Selectables.Remove(_selectable);
    }

    /// <summary>
    /// The co-op prompt to claim a slot shows while a slot is still free.
    /// </summary>
    public void ShowSelectSlot()
    {
        m_CoopButtons.gameObject.SetActive(uiStartGame.Instance.GetNextUnclaimSlot() < uiStartGame.Instance.m_ActualMaxCharCount);
    }
}
