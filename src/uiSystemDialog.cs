/*
 * A single modal dialog that is found once and reused. Each Show overwrites the texts and both
 * continuation callbacks. The answer buttons hide the dialog before resuming the callback they
 * stored. The shorter Show overloads pass no second answer, so the No button stays hidden.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The modal message box: a title, a message, a help line and one or two answers.
/// </summary>
public class uiSystemDialog : MonoBehaviour
{
    static uiSystemDialog gInstance;
    public static uiSystemDialog Instance
    {
        get
        {
            if (gInstance == null)
            {
                // FindObjectsOfTypeAll includes inactive objects, so the dialog is found while
                // hidden; the first one found is used.
                gInstance = Resources.FindObjectsOfTypeAll<uiSystemDialog>()[0];
            }
            return gInstance;
        }
    }

    public class BugReport
    {
        public string m_GroupReportId;
        public bool m_IsSecondaryGroupReport;
    }

    public Text m_Title;
    public Text m_Message;
    public Text m_Help;
    public Text m_Description;
    public Text m_YesText;
    public Text m_NoText;
    public Button m_NoButton;

    [System.NonSerialized]
    public bool m_RequestClientBugReport;
    [System.NonSerialized]
    public BugReport m_BugReport = new BugReport();

    ContinueFSM m_Yes;
    ContinueFSM m_No;

    public void Show(string _title, string _message, string _help, string _okay)
    {
        Show(_title, _message, _help, _okay, null, null);
    }

    public void Show(string _title, string _message, string _help, string _okay, ContinueFSM _onOkay, ContinueFSM _onClose)
    {
        Show(_title, _message, _help, _okay, null, _onOkay, _onClose, false);
    }

    public void Show(string _title, string _message, string _help, string _yes, string _no, ContinueFSM _onYes, ContinueFSM _onNo, bool _showNo)
    {
        m_Title.text = _title;
        m_Message.text = _message;
        // A null help text or second-answer text clears its label.
        m_Help.text = _help ?? string.Empty;
        m_YesText.text = _yes;
        m_NoText.text = _no ?? string.Empty;
        m_NoButton.gameObject.SetActive(_showNo);
        m_Yes = _onYes;
        m_No = _onNo;
        gameObject.SetActive(true);
    }

    public void OnYes()
    {
        // Hides first, so a callback that shows the dialog again leaves it visible.
        gameObject.SetActive(false);
        m_Yes?.Continue();
    }

    public void OnNo()
    {
        gameObject.SetActive(false);
        m_No?.Continue();
    }
}
