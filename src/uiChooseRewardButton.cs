using UnityEngine.UI;

/// <summary>
/// One choice of the choose-reward menu: shows its label and, when clicked, calls its menu's handler for it.
/// </summary>
public class uiChooseRewardButton : uiFTKButton
{
    public Text m_Text;
    public FTKInputFocus m_InputFocus;
    public uiChooseRewardMenu.RewardButtonInfo m_Info;

    public void InitializeButton(uiChooseRewardMenu.RewardButtonInfo _info, uiChooseRewardMenu _owner)
    {
        m_Info = _info;
        m_Text.text = _info.m_Display;
        ((Button)m_UnitySelectable).onClick.AddListener(() => _owner.SendMessage(_info.m_Func, this));
    }
}
