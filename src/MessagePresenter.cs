/*
 * Keeps the scene's portrait message hud and forwards portrait messages to it with a configurable
 * delay. The close callback it receives is passed to the hud as given.
 */
using System;
using GridEditor;
using UnityEngine;

/// <summary>
/// Shows the coordinated messages: a portrait message speaks through the portrait message hud.
/// </summary>
public class MessagePresenter : MonoBehaviour
{
    static MessagePresenter gInstance;
    public static MessagePresenter Instance
    {
        get
        {
            if (gInstance == null)
            {
                // The presenter is found once and cached and is never created, so this is null
                // when the scene lacks a presenter.
                gInstance = FindObjectOfType<MessagePresenter>();
            }
            return gInstance;
        }
    }

    public PlayMakerFSM m_MessageLoopFSM;
    public uiPortraitMessageHud m_PortraitMessageHud;
    public float m_PortraitMessageDelay = 0.25f;
    [NonSerialized]
    public bool m_IsEngageMessage;

    public void ShowPortraitMessage(FTK_talkingHead _talker, string _message, Action _onMessageClosed)
    {
        // Cleared before each portrait message, so the engage flag is false when the hud is set
        // up.
        m_IsEngageMessage = false;
        m_PortraitMessageHud.InitializeMessage(_talker, _message, _onMessageClosed, m_PortraitMessageDelay, true, true, null, string.Empty);
    }
}
