/*
 * EnableMenu binds the menu to a town and character, then rebuilds the list with one entry per
 * quest id in the town's list, each wired to TakeQuest. TakeQuest adds that id to the character's
 * side quests, asks the town to remove it and closes. Close hides the menu and resumes the waiting
 * FSM, if one was given.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A town's side quests; taking one gives it to the character and clears the town's list.
/// </summary>
public class uiGetQuestMenu : MonoBehaviour
{
    static uiGetQuestMenu gInstance;
    public static uiGetQuestMenu Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiGetQuestMenu>()); } }

    public Text m_Title;
    public uiLocationMenuEntry m_EntryPrefab;
    public Transform m_EntryRoot;

    [System.NonSerialized]
    public MiniHexTown m_Town;
    [System.NonSerialized]
    public CharacterOverworld m_Cow;
    ContinueFSM m_ContinueFSM;
    List<uiLocationMenuEntry> m_Entries = new List<uiLocationMenuEntry>();

    public void EnableMenu(string _title, ContinueFSM _cfsm, MiniHexInfo _poi, FTKPlayerID _player)
    {
        m_Title.text = _title;
        m_ContinueFSM = _cfsm;
        // The location passed in must be a MiniHexTown, or this cast throws InvalidCastException.
        m_Town = (MiniHexTown)_poi;
        m_Cow = FTKHub.Instance.GetCharacterOverworldByFID(_player);
        // Entries from the last opening are destroyed first, so reopening the menu does not stack
        // duplicate buttons.
        foreach (uiLocationMenuEntry entry in m_Entries)
        {
            Destroy(entry.gameObject);
        }
        m_Entries.Clear();
        gameObject.SetActive(true);
        foreach (int id in m_Town.m_QuestList)
        {
            Quest quest = GameLogic.Instance.m_QuestTable[id];
            uiLocationMenuEntry entry = Instantiate(m_EntryPrefab, m_EntryRoot);
            entry.name = "Quest" + id;
            entry.gameObject.SetActive(true);
            entry.m_Text0.text = string.Format(FTKHub.Localized<Google2u.TextMisc>("STR_SideQuestTo"), quest.m_MessageParams);
            entry.m_Text1.text = string.Empty;
            // The lambda captures this iteration's id, because foreach variables are fresh per
            // iteration in current C#. So the button for quest 12 always takes quest 12.
            entry.m_Button.onClick.AddListener(() => TakeQuest(id));
            m_Entries.Add(entry);
        }
    }

    public void TakeQuest(int _questID)
    {
        m_Cow.m_CharacterStats.m_SideQuests.Add(_questID);
        m_Town.RemoveQuest(_questID);
        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        // With a null FSM, closing only hides the menu.
        m_ContinueFSM?.Continue();
    }
}
