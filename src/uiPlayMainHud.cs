/*
 * UpdateHud fills the name and a one-line stat summary from m_CharacterOverworld, which must be
 * assigned before it is called. The other setters toggle the death marker, the turn indicator and
 * the two canvas groups' interactability. ShowHudText shows a message line.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's main hud on the board.
/// </summary>
public class uiPlayMainHud : MonoBehaviour
{
    public Text m_Name;
    public Text m_Stats;
    public Text m_HudText;
    public GameObject m_TurnIndicator;
    public GameObject m_Death;
    public CanvasGroup m_Interaction;
    public CanvasGroup m_OtherInteraction;

    [System.NonSerialized]
    public CharacterOverworld m_CharacterOverworld;

    public void SetDeath(bool _dead)
    {
        m_Death.SetActive(_dead);
    }

    public void SetInteraction(bool _interact, bool _instant)
    {
        m_Interaction.interactable = _interact;
    }

    public void SetOtherInteraction(bool _interact, bool _instant)
    {
        m_OtherInteraction.interactable = _interact;
    }

    public void SetTurnUi(bool _myTurn)
    {
        m_TurnIndicator.SetActive(_myTurn);
    }

    public void UpdateHud()
    {
        CharacterStats stats = m_CharacterOverworld.m_CharacterStats;
        m_Name.text = stats.m_CharacterName;
        // For example, 7 of 10 health, 2 of 3 focus, 50 gold, 120 XP and level 2 give "HP 7/10
        // Focus 2/3 Gold 50 XP 120 Lv 2".
        m_Stats.text = string.Format("HP {0}/{1} Focus {2}/{3} Gold {4} XP {5} Lv {6}", stats.m_HealthCurrent, stats.MaxHealth, stats.m_FocusPoints, stats.MaxFocus, stats.m_Gold, stats.m_PlayerXP, stats.m_PlayerLevel);
    }

    public void ShowHudText(string _text, string _subText)
    {
        // Trim drops the space left over when a part is empty; "Victory" with "" gives "Victory".
        m_HudText.text = (_text + " " + _subText).Trim();
        m_HudText.gameObject.SetActive(true);
    }
}
