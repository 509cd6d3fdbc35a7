/*
 * Gives the rest of the game one scene-wide entry point to its UI. It holds the menus, prefabs and
 * containers wired up in the inspector, shows text alerts, and builds rich-text strings for key
 * information. Its fade runs as a coroutine and resumes the waiting state machine once the screen
 * is black.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's UI hub: the shared menus, prefabs and alerts.
/// </summary>
public class FTKUI : MonoBehaviour
{
    static FTKUI gInstance;
    /// <summary>
    /// The object is found by a scene search on first use and then cached; if there is none, this
    /// returns null and searches again on the next call.
    /// </summary>
    public static FTKUI Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<FTKUI>();
            }
            return gInstance;
        }
    }

    public Canvas m_MainCanvas;
    public uiInventoryItemDisplay m_ItemCardDisplay;
    public Sprite[] m_LoreLockIcons;
    public uiChooseRewardMenu m_ChooseRewardMenu;
    public uiChooseRewardButton m_ChooseRewardButton;
    public uiGlobalMessage m_GlobalMessage;
    public uiHexStatus m_HexStatusOverworld;
    public uiMovementSlots m_MovementSlots;
    public uiPlayerInventory m_PlayerInventory;
    public uiPlayerMiniInventory m_PlayerMiniInventory;
    public uiPopupMenu m_PopupMenu;
    public uiPoiNameTag m_PoiNameTagPrefab;
    public Transform m_PoiNameTags;
    public Text m_MessageAlert;
    public CanvasGroup m_FadeScreen;
    public float m_FadeTime = 0.5f;

    public void DisplayMessageAlert(string[] _lines)
    {
        // The lines are joined with newlines, then Trim drops blank ends, so {"Camp", "", ""}
        // becomes "Camp\n\n" and then just "Camp".
        m_MessageAlert.text = string.Join("\n", _lines).Trim();
        m_MessageAlert.gameObject.SetActive(true);
    }

    public void FadeToBlack(ContinueFSM _cfsm)
    {
        StartCoroutine(FadeToBlack_CR(_cfsm));
    }

    IEnumerator FadeToBlack_CR(ContinueFSM _cfsm)
    {
        m_FadeScreen.gameObject.SetActive(true);
        // Alpha climbs by elapsed time each frame; with m_FadeTime 0.5, t = 0.25 gives alpha 0.5.
        // A zero fade time skips the loop, so it never divides by zero.
        for (float t = 0.0f; t < m_FadeTime; t += Time.deltaTime)
        {
            m_FadeScreen.alpha = t / m_FadeTime;
            yield return null;
        }
        // The loop stops before t reaches m_FadeTime, so the screen is set fully opaque here
        // before the state machine continues.
        m_FadeScreen.alpha = 1.0f;
        _cfsm.Continue();
    }

    /// <summary>
    /// Key information in rich text: the text in the given colour, bold when asked.
    /// </summary>
    public static string GetKeyInfoRichText(Color32 _color, bool _bold, string _text)
    {
        // Each channel is written as two hex digits and alpha is dropped, so (255, 128, 0) gives
        // "#FF8000".
        string colored = string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", _color.r, _color.g, _color.b, _text);
        return _bold ? "<b>" + colored + "</b>" : colored;
    }

    /// <summary>
    /// The message, then the objective as key information, then its detail.
    /// </summary>
    public static string GetPortraitMessageObjectiveString(string _title, string _objective, string _detail)
    {
        // The objective is always bold and gold, with a blank line after the title.
        return _title + "\n\n" + GetKeyInfoRichText(VisualParams.Instance.m_ColorTints.m_Gold, true, _objective) + "\n" + _detail;
    }

    public void EnableGlobalMessage(string _message, ContinueFSM _cfsm, float _delay, FTKInput.InputMode _inputMode, bool _showButton)
    {
        m_GlobalMessage.InitializeChoiceMessage(_message, _cfsm, null, _delay, false);
    }

    public void EnableBattleStanceButtons()
    {
    }
}
