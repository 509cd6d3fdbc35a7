/*
 * Shows a speaker portrait, name, title and message in a panel that opens after a delay and zooms
 * in from a given object. InitializeMessage fills the texts and starts ActivateMessagePanel.
 * ZoomInFinished marks the panel fully open and, if it is clickable, registers UseOkayButton as
 * the continue action. Closing runs DeactivateMessagePanel, which waits, runs an optional callback
 * and hides the panel. OkayButton advances any waiting FSM or client, fires the close callback and
 * clears the stored state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GridEditor;

public class uiPortraitMessageHud : FTKClickAnywhereFocus, uiWorldSpaceZoom.IWorldSpaceZoom
{
    private delegate void DeactivateFinished();
    PlayMakerFSM m_ReceivingFSM;
    ContinueFSM m_ContinueFSM;
    string m_ExpectedEvent;


    public interface IClient
    {
        bool IsEnableYes();
        void DialogYes();
        void DialogNo();
    }
    public Image m_Portrait;
    public Text m_Speaker;
    public Text m_SpeakerTitle;
    public Text m_Message;
    public RectTransform m_MessagePanel;
    public uiWorldSpaceZoom m_WorldSpaceZoom;

    [NonSerialized]
    public bool m_CloseOnOkay;
    public float m_DeactivateDelay = 0.1f;
    IClient m_Client;
    System.Action m_OnMessageClosed;
    bool m_Clickable;
    [NonSerialized]
    public bool m_IsFullyOpened;
    /// <summary>
    /// The panel is clickable only when the button is both shown and interactable. m_CloseOnOkay is
    /// reset to true, so Okay closes the panel.
    /// </summary>
    public void InitializeMessage(FTK_talkingHead _talker, string _message, System.Action _onMessageClosed, float _delay, bool _showButton,bool _interactableButton, GameObject _zoomFrom, string _audioEvent)
    {
        m_IsFullyOpened = false;
        m_OnMessageClosed = _onMessageClosed;
        m_Portrait.sprite = _talker.m_Portrait;
        m_Speaker.text = _talker.GetDisplayName();
        m_SpeakerTitle.text = _talker.GetDisplayTitle();
        m_Message.text = _message;
        
        if (_showButton)
        {
            m_Clickable = _interactableButton;
        } 
        else
        {
            m_Clickable = false;
        }
       
        m_CloseOnOkay = true;

        UpdateButtonPrompt();
        StartCoroutine(ActivateMessagePanel(_delay,_zoomFrom, _audioEvent));

    }

    public bool IsMessagePanelOpen()
    {
        return m_MessagePanel.gameObject.activeSelf;
    }

    /// <summary>
    /// The do-while waits at least one frame even for a zero delay; a 0.1 second delay at 60 frames
    /// per second waits about six frames. The zoom uses the low position only while the message
    /// loop is enabled for an engage message.
    /// </summary>
    IEnumerator ActivateMessagePanel(float _delay, GameObject _zoomFrom, string _audioEvent)
    {
        float _time = 0.0f;
        do
        {
            _time = _time + Time.deltaTime;
            yield return null;
        }
        while (_time < _delay);
        m_MessagePanel.gameObject.SetActive(true);

        if (MessagePresenter.Instance.m_MessageLoopFSM.enabled && MessagePresenter.Instance.m_IsEngageMessage)
        {
            m_WorldSpaceZoom.StartZoom(_zoomFrom, uiWorldSpaceZoom.VerticalPos.Low, false);
        }
        else
        {
            m_WorldSpaceZoom.StartZoom(_zoomFrom, uiWorldSpaceZoom.VerticalPos.High, false);
        }

        if (!string.IsNullOrEmpty(_audioEvent))
        {
            AudioManager.Instance.AudioEvent(_audioEvent);
        }
    }

    public void ZoomInFinished()
    {
        m_IsFullyOpened = true;
        if (m_Clickable)
        {
            // interactable button
            Activate(new ContinueFSM(UseOkayButton, ContinueFSM.WaitClients.Self), true, true);
        }
    }
    /// <summary>
    /// m_IsFullyOpened is cleared before the wait. The callback runs before the panel is
    /// deactivated.
    /// </summary>
    IEnumerator DeactivateMessagePanel(float _delay, DeactivateFinished _deactivateFinished)
    {
        m_IsFullyOpened = false;
        float _time = 0.0f;
        do
        {
            _time = _time + Time.deltaTime;
            yield return null;
        }
        while (_time < _delay);
        if (_deactivateFinished != null)
        {
            _deactivateFinished();
        }
        m_MessagePanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// With m_CloseOnOkay false, Okay forwards yes to the client and leaves the panel open.
    /// </summary>
    public void UseOkayButton()
    {
        if (m_CloseOnOkay)
        {
            StartCoroutine(DeactivateMessagePanel(m_DeactivateDelay, OkayButton));
        }
        else
        {
            m_Client.DialogYes();
        }
    }
    public void CloseManually()
    {
        StartCoroutine(DeactivateMessagePanel(m_DeactivateDelay, null));
    }
    void OkayButton()
    {
        if (m_ContinueFSM != null)
        {
            m_ContinueFSM.Continue();
        }
        if (m_ReceivingFSM)
        {
            m_ReceivingFSM.SendEvent(m_ExpectedEvent);
        }
        if (m_Client != null)
        {
            m_Client.DialogYes();
        }
        // The client is cleared here because ResetMessage does not clear it.
        m_Client = null;
        if (m_OnMessageClosed != null)
        {
            m_OnMessageClosed();
        }        
        ResetMessage();
    }
    public void EnableButton()
    {
        Activate(new ContinueFSM(UseOkayButton, ContinueFSM.WaitClients.Self), true, true);
    }
    void ResetMessage()
    {
        m_ContinueFSM = null;
        m_ReceivingFSM = null;
        m_OnMessageClosed = null;
        m_ExpectedEvent = string.Empty;
    }

    
}
