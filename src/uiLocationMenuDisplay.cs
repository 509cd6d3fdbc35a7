using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel that shows the menu of the location a character stands on; the turn goes on once it shuts down.
/// </summary>
public class uiLocationMenuDisplay : MonoBehaviour
{
    static uiLocationMenuDisplay gInstance;
    public static uiLocationMenuDisplay Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiLocationMenuDisplay>()); } }

    public Material m_PortalPortraitMaterial;

    public uiLocationMenu m_Menu;
    public Text m_Title;
    public Text m_Top;
    public Text m_Bottom;
    public PlayMakerFSM m_FSM;

    [System.NonSerialized]
    public ContinueFSM m_ContinueFSM;

    public void ShowMenu(MiniHexInfo _location, CharacterOverworld _cow, bool _isStartOfTurn, bool _isPeep, ContinueFSM _cfsm)
    {
        m_ContinueFSM = _cfsm;
        MiniHexInfo.MenuPOIDisplayValues values = _location.GetMenuDisplayValues();
        m_Title.text = values.m_Title;
        m_Top.text = values.m_Top;
        m_Bottom.text = values.m_Bottom;
        gameObject.SetActive(true);
        m_Menu.Build(_location, _cow, _isStartOfTurn, _isPeep);
        _location.OnShowLocationMenu(_cow);
    }

    /// <summary>
    /// The turn's step at a location: the location the current character stands on offers its menu; the display's
    /// FSM hears "Done" once the character is through with it.
    /// </summary>
    public void ShowLocationMenu()
    {
        CharacterOverworld cow = GameLogic.Instance.GetCurrentCOW();
        MiniHexInfo poi = cow.GetPOI();
        ContinueFSM cfsm = new ContinueFSM(m_FSM.Fsm, "Done");
        if (poi == null)
        {
            cfsm.Continue();
            return;
        }
        poi.PreShowLocationMenu(cow, false, cfsm);
    }

    public void HideTemporarily()
    {
        gameObject.SetActive(false);
    }

    public void StartShutdown(System.Action _CompleteMethod = null)
    {
        gameObject.SetActive(false);
        if (m_Menu.m_Location)
        {
            m_Menu.m_Location.OnHideLocationMenu();
        }
        m_Menu.Clear();
        _CompleteMethod?.Invoke();
        ContinueFSM cfsm = m_ContinueFSM;
        m_ContinueFSM = null;
        cfsm?.Continue();
    }

    /// <summary>
    /// The character on the menu ends its turn.
    /// </summary>
    public void ForceEndTurn()
    {
        GameFlowMC.Instance.EndTurn();
    }
}
