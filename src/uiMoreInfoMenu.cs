using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A titled panel with more about what is on screen; okay closes it and continues.
/// </summary>
public class uiMoreInfoMenu : MonoBehaviour
{
    static uiMoreInfoMenu gInstance;
    public static uiMoreInfoMenu Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiMoreInfoMenu>()); } }

    public Text m_Title;
    public Text m_Body;
    ContinueFSM m_ContinueFSM;

    public void InitializeMessage(string _title, bool _showTitle, string _body, ContinueFSM _cfsm, float _delay)
    {
        m_Title.text = _title;
        m_Title.gameObject.SetActive(_showTitle);
        m_Body.text = _body;
        m_ContinueFSM = _cfsm;
        gameObject.SetActive(true);
    }

    public void OnOkay()
    {
        gameObject.SetActive(false);
        m_ContinueFSM.Continue();
    }
}
