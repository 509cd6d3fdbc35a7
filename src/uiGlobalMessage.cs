using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The board's central message with a yes and a no answer.
/// </summary>
public class uiGlobalMessage : MonoBehaviour
{
    public Text m_Message;
    ContinueFSM m_Yes;
    ContinueFSM m_No;

    public void InitializeChoiceMessage(string _message, ContinueFSM _yes, ContinueFSM _no, float _delay = 0.0f, bool _showNo = true)
    {
        m_Message.text = _message;
        m_Yes = _yes;
        m_No = _no;
        gameObject.SetActive(true);
    }

    public void OnYes()
    {
        gameObject.SetActive(false);
        m_Yes?.Continue();
    }

    public void OnNo()
    {
        gameObject.SetActive(false);
        m_No?.Continue();
    }
}
