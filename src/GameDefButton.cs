using UnityEngine.UI;

/// <summary>
/// One adventure in the game setup list.
/// </summary>
public class GameDefButton : uiFTKButton
{
    public string m_GameDefName;
    public Text m_GameDefNameText;

    public void OnClick()
    {
        uiStartGame.Instance.m_GameConfig.OnChangeValueGameDef(m_GameDefName);
    }
}
