using System.Collections.Generic;
using GridEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A location's paid services, each at the location's cost; a service the character cannot pay greys out.
/// </summary>
public class uiTownServiceMenu : MonoBehaviour
{
    static uiTownServiceMenu gInstance;
    public static uiTownServiceMenu Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiTownServiceMenu>()); } }

    public Text m_Title;
    public uiLocationMenuEntry m_EntryPrefab;
    public Transform m_EntryRoot;

    [System.NonSerialized]
    public MiniHexInfo m_POI;
    [System.NonSerialized]
    public CharacterOverworld m_Cow;
    ContinueFSM m_ContinueFSM;
    static readonly Dictionary<MiniHexServiceType, string> gServiceTitles = new Dictionary<MiniHexServiceType, string>
    {
        { MiniHexServiceType.Inn, "STR_InnTitle" },
        { MiniHexServiceType.Healer, "STR_HealerTitle" },
        { MiniHexServiceType.Priest, "STR_PriestTitle" },
        { MiniHexServiceType.Meditation, "STR_MeditationTitle" },
        { MiniHexServiceType.BoatRepair, "STR_ShipRepairTitle" },
        { MiniHexServiceType.BoatReclaim, "STR_ShipReclaimTitle" },
    };
    List<uiLocationMenuEntry> m_Entries = new List<uiLocationMenuEntry>();

    public void EnableMenu(string _title, ContinueFSM _cfsm, MiniHexInfo _poi, FTKPlayerID _player)
    {
        m_Title.text = _title;
        m_ContinueFSM = _cfsm;
        m_POI = _poi;
        m_Cow = FTKHub.Instance.GetCharacterOverworldByFID(_player);
        foreach (uiLocationMenuEntry entry in m_Entries)
        {
            Destroy(entry.gameObject);
        }
        m_Entries.Clear();
        gameObject.SetActive(true);
        foreach (MiniHexServiceType service in _poi.GetServices())
        {
            int cost = _poi.GetServiceCost(service, m_Cow, true);
            uiLocationMenuEntry entry = Instantiate(m_EntryPrefab, m_EntryRoot);
            entry.name = service.ToString();
            entry.gameObject.SetActive(true);
            entry.m_Text0.text = FTKHub.Localized<Google2u.TextMenu>(gServiceTitles[service]);
            entry.m_Text1.text = cost.ToString();
            entry.m_Button.onClick.AddListener(() => OnService(service));
            entry.EnableButton();
            entry.UpdateWithCost(cost);
            if (service == MiniHexServiceType.BoatReclaim && !m_Cow.m_CharacterStats.m_LostBoat)
            {
                entry.DisableButton();
            }
            m_Entries.Add(entry);
        }
    }

    /// <summary>
    /// Takes the service's cost and gives what the service is: a night at the inn or a meditation ends the turn
    /// (the inn heals when the next turn starts, meditation fills focus), the healer heals fully, the priest lifts
    /// curses, the boat repair mends the boat carried and the reclaim gives a boat lost in a wreck back (greyed for anyone else).
    /// </summary>
    public void OnService(MiniHexServiceType _service)
    {
        CharacterStats stats = m_Cow.m_CharacterStats;
        stats.m_Gold -= m_POI.GetServiceCost(_service, m_Cow, true);
        switch (_service)
        {
            case MiniHexServiceType.Inn:
                stats.m_InnQue++;
                EndTurn();
                return;
            case MiniHexServiceType.Meditation:
                stats.UpdateFocusPoints(stats.MaxFocus, true);
                m_Cow.PlayCharacterAbilityEvent(FTKHub.Localized<Google2u.TextMisc>("STR_fullFocus"));
                EndTurn();
                return;
            case MiniHexServiceType.Healer:
                stats.GainSpecificHealth(stats.MaxHealth, true, false);
                break;
            case MiniHexServiceType.Priest:
                stats.RemoveAllActiveCurses(true);
                break;
            case MiniHexServiceType.BoatRepair:
                stats.m_BoatHealth = stats.m_BoatMaxHealth;
                break;
            case MiniHexServiceType.BoatReclaim:
                stats.m_LostBoat = false;
                m_Cow.AddItemToBackpack(m_POI.GetBoatItemsForSale()[0], true);
                break;
        }
        Close();
    }

    void EndTurn()
    {
        gameObject.SetActive(false);
        m_ContinueFSM = null;
        uiLocationMenuDisplay.Instance.StartShutdown();
        uiLocationMenuDisplay.Instance.ForceEndTurn();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        m_ContinueFSM?.Continue();
    }
}
