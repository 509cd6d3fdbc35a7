using UnityEngine.EventSystems;

/// <summary>
/// An input focus that a click anywhere answers: the click continues what it was activated with.
/// </summary>
public class FTKClickAnywhereFocus : FTKInputFocus, IPointerClickHandler
{
    public uiButtonPromptTag m_ButtonPrompt;
    ContinueFSM m_OnClick;

    public void Activate(ContinueFSM _onClick, bool _pushed, bool _showPrompt)
    {
        m_OnClick = _onClick;
        FTKInput.Instance.SetFocus(this, null, _pushed);
        m_ButtonPrompt.gameObject.SetActive(_showPrompt);
    }

    public void UpdateButtonPrompt()
    {
        m_ButtonPrompt.gameObject.SetActive(m_OnClick != null);
    }

    public void OnPointerClick(PointerEventData _eventData)
    {
        if (m_OnClick == null)
        {
            return;
        }
        ContinueFSM onClick = m_OnClick;
        m_OnClick = null;
        FTKInput.Instance.Close(this);
        m_ButtonPrompt.gameObject.SetActive(false);
        onClick.Continue();
    }
}
