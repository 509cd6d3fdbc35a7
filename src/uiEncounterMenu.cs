/*
 * Drives the overworld point-of-interest encounter panel for the current character. InitializeMenu
 * records the hex's mini-hex, plays entry audio and renders the hex or a respawning player into an
 * offscreen camera texture; MenuRefresh then opens one sub panel chosen by hex type or by revival
 * mode. The chosen sub panel's encounter sound replaces the default ambient. A pending tutorial
 * flasher delays showing the panel, and ResumeAfterRadiusFlasher finishes the zoom, vibration and
 * ambient later. Leaving goes through LeaveOrEndTurn, and DisableMenu releases the offscreen
 * camera, which must happen before the next InitializeMenu.
 */
using System;
using System.Collections.Generic;
using FTKHelp;
using Google2u;
using GridEditor;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;

public class uiEncounterMenu : MonoBehaviour, uiWorldSpaceZoom.IWorldSpaceZoom
{
    /// <summary>
    /// Fallback ambient event, used when the opened sub panel provides no encounter sound or one
    /// with id 0.
    /// </summary>
    public AkEventID m_EncounterAmbient = new AkEventID();
    public bool m_MenuOn;
    public GameObject m_MainPanel;

    public GameObject m_SubPanels;

    public GameObject m_MenuPanel;

    public RectTransform m_SlotAndPanelRoot;
    public uiEncounterSlots m_SlotPanel;

    public GameObject m_EnemyLevelRoot;
    public Text m_EnemyLevel;

    public Button m_MoreInfoButton;
    /// <summary>
    /// Closed on every refresh and cleared by DisableMenu. DisplayLeaveOrEndTurnMessage,
    /// DisplayReturnMessage and ZoomInFinished use it without a null check, so it must be set
    /// before they run.
    /// </summary>
    [NonSerialized] public SubPanelBaseBase m_ActiveSubPanel;
    /// <summary>
    /// The mini-hex on the current character's hex; it may be null, which the enemy checks guard
    /// against.
    /// </summary>
    [NonSerialized] public MiniHexInfo m_ThisMiniHex;
    public SubPanelBaseBase.ButtonInfo[] m_DefaultButtons;
    public Text m_PoiName;
    public Text m_FlavorPopup;
    public Text m_LoreDescription;
    public Text m_WarningPopup;

    public Transform m_PlayerPortraitRoot;
    public Transform m_EnemyPortraitRoot;
    public uiEnemyEncounterPortrait m_PortraitPrefab;

    public GameObject m_MultipleEnemies;
    public GameObject m_NoFocus;

    public RectTransform m_CostRoot;
    public Text m_Cost;

    public RawImage m_PoiImage;

    public uiEnemyPoiMenu m_EnemyPanel;
    public uiDeadAdventurerPoiMenu m_DeadAdventurerPanel;
    public uiRevivalMenu m_RevivalPanel;
    public uiWishingWellMenu m_WishingWellPanel;
    public uiSkillTestMenu m_SkillTestPanel;
    public uiServiceMenu m_ServicePanel;
    public uiCarnivalMenu m_CarnivalMenu;
    public uiGambleDenMenu m_GambleDenMenu;

    public uiWorldSpaceZoom m_WorldSpaceZoom;

    /// <summary>
    /// Held from InitializeMenu until DisableMenu stops its stream; a non-null value when
    /// InitializeMenu runs is logged as an error.
    /// </summary>
    private OffscreenCamera m_OffscreenCamera;
    public PlayMakerFSM m_MenuFSM;
    
    private bool m_IsRevival;
    /// <summary>
    /// Ambient that is actually played. It is reset to null before each refresh, set by the chosen
    /// sub panel, and replaced by m_EncounterAmbient if it is still null or has id 0.
    /// </summary>
    private AkEventID m_ActualEncounterAmbient;
    /// <summary>
    /// LeaveOrEndTurn and EndTurn continue through this, so it must be assigned before either runs.
    /// </summary>
    [NonSerialized] public ContinueFSM m_ContinueFSM;
    public FTKEventManager m_Events;
    /// <summary>
    /// Filled through the ref parameter of the FTKEventManager constructor; LeaveOrEndTurn calls it
    /// with "afterclose", the one name registered in Awake.
    /// </summary>
    private FTKEventManager.DCallEventsByName m_CallEventsByName;

    private void Awake()
    {
        List<string> eventNames = new List<string>();
        eventNames.Add("afterclose");
        m_Events = new FTKEventManager(eventNames, ref m_CallEventsByName);

        // All sub panels start hidden; each Set...Mode method activates only the one it needs.
        foreach (Transform t in m_SubPanels.transform)
        {
            t.gameObject.SetActive(false);
        }
    }

    public void InitializeMenu(bool _revival)
    {
        CharacterOverworld cow = GameLogic.Instance.GetCurrentCOW();
        m_IsRevival = _revival;
        m_ThisMiniHex = cow.m_HexLand.m_POI;

        // radius flasher before enemy menu
        bool willRadiusFlasher = false;
        bool willEnemyBoatFlasher = false;
        // Flashers are considered only on normal encounters. The boat flasher is checked only when
        // the radius one won't show, so at most one is pending.
        if (!_revival && m_ThisMiniHex)
        {
            willRadiusFlasher = FTKHelp.FTKTutorial.Instance.WillShowFlasher(FTKHelp.FTKTutorial.Type.Radius) &&
                                (m_ThisMiniHex.m_MiniHexType == MiniHexInfo.MiniHexType.Enemy
                                || m_ThisMiniHex.m_MiniHexType == MiniHexInfo.MiniHexType.EnemyCamp);
            if (!willRadiusFlasher)
            {
                willEnemyBoatFlasher = FTKHelp.FTKTutorial.Instance.WillShowFlasher(FTKHelp.FTKTutorial.Type.EnemyShip)
                    && m_ThisMiniHex.m_MiniHexType == MiniHexInfo.MiniHexType.EnemyCamp && ((MiniHexEnemyCamp)m_ThisMiniHex).IsBoat();
            }
        }
        // The kraken head never gets the radius flasher. This runs after the boat check, so a boat
        // flasher skipped because of the radius one is not reconsidered, and neither flasher
        // shows.
        if(m_ThisMiniHex)
        {
            if(m_ThisMiniHex.m_MiniHexType == MiniHexInfo.MiniHexType.Enemy || m_ThisMiniHex.m_MiniHexType == MiniHexInfo.MiniHexType.EnemyCamp)
            {
                var mhe = (MiniHexEnemy)m_ThisMiniHex;
                if(mhe.m_EnemyType == FTK_enemyCombat.ID.krakenHead.ToString())
                {
                    willRadiusFlasher = false;
                }
            }
        }
        m_MenuOn = true;
        // While a flasher is pending the main panel stays hidden until ResumeAfterRadiusFlasher
        // shows it.
        if (!willRadiusFlasher && !willEnemyBoatFlasher)
        {
            m_MainPanel.gameObject.SetActive(true);   
        }
        else
        {
            m_MainPanel.gameObject.SetActive(false);
        }

        m_MoreInfoButton.gameObject.SetActive(false);

        m_CostRoot.gameObject.SetActive(false);
        m_EnemyLevelRoot.gameObject.SetActive(false);

        if (_revival == false)
        {
            if (m_ThisMiniHex is MiniEncounter)
            {
                MiniEncounter miniEncounter = (MiniEncounter)m_ThisMiniHex;
                if (miniEncounter.m_Known == false)
                {
                    miniEncounter.SetAsKnown();
                }
                // A database enter event wins; otherwise water hexes get the sea sound and land
                // hexes the generic one.
                if (miniEncounter.GetDBEntry().m_EnterPoiEvent.m_EventID != 0)
                {
                    AudioManager.Instance.AudioEvent(miniEncounter.GetDBEntry().m_EnterPoiEvent, null);
                }
                else
                {
                    if (miniEncounter.m_HexLand.IsWater())
                    {
                        AudioManager.Instance.AudioEvent("Play_sfx_ship_sea_encounter", null);
                    }
                    else
                    {
                        AudioManager.Instance.AudioEvent("Play_gui_ex_poi_mini_encounter");
                    }
                }
            }
            else
            {
                if (m_ThisMiniHex.m_EnterSoundEvent.m_EventID != 0)
                {
                    AudioManager.Instance.AudioEvent(m_ThisMiniHex.m_EnterSoundEvent.m_EventID, null);
                }
                else
                {
                    if (m_ThisMiniHex.m_HexLand.IsWater())
                    {
                        AudioManager.Instance.AudioEvent("Play_sfx_ship_sea_encounter", null);
                    }
                    else
                    {
                        AudioManager.Instance.AudioEvent("Play_gui_ex_poi_mini_encounter");
                    }
                }
            }
            m_ThisMiniHex.m_FollowHelper.SetCameraTarget(true);
        }
        else
        {
            AudioManager.Instance.AudioEvent("Play_gui_ex_poi_revival_menu");
        }

        if(m_OffscreenCamera != null)
        {
            Debug.LogError("Error: previous OffscreenCamera not released");
        }
        // The texture size is the image rect times the offscreen anti-alias factor, with the width
        // truncated before multiplying, e.g. a 200.6 by 150 rect with factor 2 gives 400 by 300.
        m_OffscreenCamera = OffscreenCamManager.Instance.GetOSC("Encounter", (int)m_PoiImage.rectTransform.rect.width * FTKHub.Instance.m_OffscreenAA,
            (int)m_PoiImage.rectTransform.rect.height * FTKHub.Instance.m_OffscreenAA);
        if (_revival == false)
        {
            m_OffscreenCamera.SetTargetObject(m_ThisMiniHex, "EncounterCam", CharacterEventListener.DisplayLayer.Encounter);
        }
        else
        {
            // Revival shows the first player on this hex who is waiting to respawn.
            CharacterOverworld waitingPlayer = null;
            foreach(CharacterOverworld char_ow in cow.m_HexLand.m_PlayersInHex)
            {
                if(char_ow.m_WaitForRespawn)
                {
                    waitingPlayer = char_ow;
                    break;
                }
            }
            m_OffscreenCamera.SetTargetObject(waitingPlayer.m_Avatar, "EncounterCam", CharacterEventListener.DisplayLayer.Encounter,
                0, false);
        }
        m_PoiImage.texture = m_OffscreenCamera.StartRenderStream(m_PoiImage);

        // Wisp enemies use the portal portrait material; every other case clears the material so
        // one from a previous encounter is not kept.
        if (m_ThisMiniHex && ((m_ThisMiniHex.m_MiniHexType) == MiniHexInfo.MiniHexType.Enemy || (m_ThisMiniHex.m_MiniHexType) == MiniHexInfo.MiniHexType.EnemyCamp))
        {
            var enemyHex = (MiniHexEnemy)m_ThisMiniHex;
            if (FTK_enemyCombat.GetEnum(enemyHex.m_EnemyCombat.m_ID) == FTK_enemyCombat.ID.wispA || FTK_enemyCombat.GetEnum(enemyHex.m_EnemyCombat.m_ID) == FTK_enemyCombat.ID.wispB)
            {
                m_PoiImage.material = uiLocationMenuDisplay.Instance.m_PortalPortraitMaterial;
            }
            else
            {
                m_PoiImage.material = null;
            }
        }
        else
        {
            m_PoiImage.material = null;
        }

        // Cleared so that the sub panel chosen in MenuRefresh sets the ambient for this encounter.
        m_ActualEncounterAmbient = null;
        MenuRefresh(_revival);

        if (willRadiusFlasher || willEnemyBoatFlasher)
        {
            // The zoom, vibration and ambient are deferred to ResumeAfterRadiusFlasher, which
            // repeats the else branch below.
            FTKTutorial.Instance.ResumeAfterNextFlasher(new ContinueFSM(ResumeAfterRadiusFlasher, ContinueFSM.WaitClients.Self));
        }
        else
        {
            m_WorldSpaceZoom.StartZoom(null, uiWorldSpaceZoom.VerticalPos.High);

            CharacterOverworld localCOW = GameLogic.Instance.GetCurrentCOW();
            // Vibration happens only when the current character is locally owned.
            if(localCOW.IsOwner)
            {
                localCOW.Vibrate();
            }

            // Falls back to the default ambient when the sub panel gave none or an event id of 0.
            if (m_ActualEncounterAmbient == null || m_ActualEncounterAmbient.m_EventID == 0)
            {
                m_ActualEncounterAmbient = m_EncounterAmbient;
            }

            AudioManager.Instance.AudioEvent(m_ActualEncounterAmbient.m_EventID, null);
        }
    }

    /// <summary>
    /// Completes the opening that InitializeMenu skipped while a tutorial flasher was pending; it
    /// must stay in step with that method's non-flasher branch.
    /// </summary>
    public void ResumeAfterRadiusFlasher()
    {
        m_MainPanel.gameObject.SetActive(true);
        m_WorldSpaceZoom.StartZoom(null, uiWorldSpaceZoom.VerticalPos.High);

        CharacterOverworld localCOW = GameLogic.Instance.GetCurrentCOW();
        if (localCOW.IsOwner)
        {
            localCOW.Vibrate();
        }

        if (m_ActualEncounterAmbient == null || m_ActualEncounterAmbient.m_EventID == 0)
        {
            m_ActualEncounterAmbient = m_EncounterAmbient;
        }

        AudioManager.Instance.AudioEvent(m_ActualEncounterAmbient.m_EventID, null);
    }

    /// <summary>
    /// Closes any open sub panel and resets the popups, then fills the title and text either for
    /// revival or from the hex's display values before picking a sub panel. The HUD update runs in
    /// both modes.
    /// </summary>
    public void MenuRefresh(bool _revival)
    {
        if (m_ActiveSubPanel)
        {
            m_ActiveSubPanel.Close();
        }
        m_FlavorPopup.gameObject.SetActive(true);
        m_WarningPopup.gameObject.SetActive(false);

        if (_revival == true)
        {
            m_LoreDescription.text = string.Empty;
            m_PoiName.text = FTKHub.Localized<TextMisc>("STR_ReviveMenuTitle");
            m_PoiName.color = Color.white;
            // With perma-death the flavor text is swapped for an empty life pool warning.
            if (GameFlow.Instance.IsPermaDeath)
            {
                m_FlavorPopup.gameObject.SetActive(false);
                m_WarningPopup.gameObject.SetActive(true);
                m_WarningPopup.text = FTKHub.Localized<TextMisc>("STR_emptyLifePoolWarning");
            }
            else
            {
                m_FlavorPopup.text = FTKHub.Localized<TextMisc>("STR_ReviveMessage");
            }                        
            m_SubPanels.gameObject.SetActive(true);
            SetRevivalMode();
        }
        else
        {
            MiniHexInfo.MenuPOIDisplayValues display = m_ThisMiniHex.GetMenuDisplayValues();
            m_PoiName.text = display.m_Title;
            m_PoiName.color = display.m_TitleColor;
            m_FlavorPopup.text = display.m_Top;
            m_LoreDescription.text = display.m_Bottom;

            SetMenuPanelMode();
        }
        GameLogic.Instance.GetCurrentCOW().m_UIPlayMainHud.UpdateHud();
    }

    /// <summary>
    /// Hides all existing portrait children, then reuses them in order and instantiates new ones
    /// only when there are more players than children; unused extras stay hidden. E.g. 3 old
    /// portraits and 5 players reuse 3 and create 2.
    /// </summary>
    public void FillPlayerPortraits(List<FTKPlayerID> nearbyPlayers)
    {
        m_PlayerPortraitRoot.gameObject.SetActive(true);
        uiEnemyEncounterPortrait[] oldPortraits = m_PlayerPortraitRoot.GetComponentsInChildren<uiEnemyEncounterPortrait>(true);
        foreach (uiEnemyEncounterPortrait oldP in oldPortraits)
        {
            oldP.gameObject.SetActive(false);
        }
        int oldChildIndex = 0;
        foreach (FTKPlayerID ftkPlayerId in nearbyPlayers)
        {
            uiEnemyEncounterPortrait portrait;
            if (oldChildIndex < oldPortraits.Length)
            {
                portrait = oldPortraits[oldChildIndex++];
            }
            else
            {
                portrait = Instantiate(m_PortraitPrefab);
                portrait.transform.SetParent(m_PlayerPortraitRoot);
                portrait.transform.localScale = Vector3.one;
            }
            portrait.Initialize(ftkPlayerId);
        }
    }

    /// <summary>
    /// Same reuse scheme as FillPlayerPortraits, keyed by enemy id strings.
    /// </summary>
    public void FillEnemyPortraits(List<string> _enemyList)
    {
        m_EnemyPortraitRoot.gameObject.SetActive(true);
        uiEnemyEncounterPortrait[] oldPortraits = m_EnemyPortraitRoot.GetComponentsInChildren<uiEnemyEncounterPortrait>(true);
        foreach (uiEnemyEncounterPortrait oldP in oldPortraits)
        {
            oldP.gameObject.SetActive(false);
        }
        int oldChildIndex = 0;
        foreach (string enemyId in _enemyList)
        {
            uiEnemyEncounterPortrait portrait;
            if (oldChildIndex < oldPortraits.Length)
            {
                portrait = oldPortraits[oldChildIndex++];
            }
            else
            {
                portrait = Instantiate(m_PortraitPrefab);
                portrait.transform.SetParent(m_EnemyPortraitRoot);
                portrait.transform.localScale = Vector3.one;
            }
            portrait.Initialize(enemyId);
        }
    }

    /// <summary>
    /// Resets the shared widgets, then activates one sub panel by hex type. Types not listed, and
    /// mini encounters that are neither a wishing well, a skill test, a service nor a collect, open
    /// no sub panel. The layout is rebuilt at once so the slot and panel root match the new
    /// content.
    /// </summary>
    private void SetMenuPanelMode()
    {
        m_LoreDescription.gameObject.SetActive(true);
        m_FlavorPopup.gameObject.SetActive(true);
        m_SlotPanel.gameObject.SetActive(false);
        m_PlayerPortraitRoot.gameObject.SetActive(false);
        m_EnemyPortraitRoot.gameObject.SetActive(false);
        switch (m_ThisMiniHex.m_MiniHexType)
        {
            case MiniHexInfo.MiniHexType.Enemy:
            case MiniHexInfo.MiniHexType.EnemyCamp:
                {
                    SetEnemyMode();
                    break;
                }
            case MiniHexInfo.MiniHexType.DeadAdventurer:
                {
                    SetDeadAdventurerMode();
                    break;
                }
            case MiniHexInfo.MiniHexType.MiniEncounter:
                {
                    MiniEncounter miniEncounter = (MiniEncounter)m_ThisMiniHex;

                    FTK_miniEncounter dbEntry = FTK_miniEncounterDB.GetDB().GetEntry(miniEncounter.m_Type);
                    // The wishing well is checked before the skill flag, so its database flags
                    // don't change its mode.
                    if (miniEncounter.m_Type == FTK_miniEncounter.ID.WishingWell)
                    {
                        SetWishingWellMode();
                    }
                    else if (dbEntry.m_TestSkill)
                    {
                        switch (miniEncounter.m_Type)
                        {
                            case FTK_miniEncounter.ID.DarkCarnival:
                                {
                                    SetCarnivalMode();
                                    break;
                                }
                            case FTK_miniEncounter.ID.GamblingDen:
                                {
                                    SetGambleDenMode();
                                    break;
                                }
                            default:
                                {
                                    SetSkillTestMode();
                                    break;
                                }
                        }                        
                    }
                    else if(dbEntry.m_Service || dbEntry.m_Collect)
                    {
                        SetServiceMode();
                    }
                    break;
                }
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(m_SlotAndPanelRoot);
    }

    /// <summary>
    /// Each Set...Mode method activates its panel, lets it build its content against this menu, and
    /// takes its encounter sound as the ambient to play.
    /// </summary>
    private void SetEnemyMode()
    {
        m_EnemyPanel.gameObject.SetActive(true);
        m_EnemyPanel.GenerateMenu(this);

        m_ActualEncounterAmbient = m_EnemyPanel.m_EncounterSound;
    }

    private void SetDeadAdventurerMode()
    {
        m_DeadAdventurerPanel.gameObject.SetActive(true);
        m_DeadAdventurerPanel.GenerateMenu(this);

        m_ActualEncounterAmbient = m_DeadAdventurerPanel.m_EncounterSound;
    }

    private void SetWishingWellMode()
    {
        m_WishingWellPanel.gameObject.SetActive(true);
        m_WishingWellPanel.GenerateMenu(this);

        m_ActualEncounterAmbient = m_WishingWellPanel.m_EncounterSound;
    }

    private void SetRevivalMode()
    {
        m_RevivalPanel.gameObject.SetActive(true);
        m_RevivalPanel.GenerateMenu(this);

        m_ActualEncounterAmbient = m_RevivalPanel.m_EncounterSound;
    }

    private void SetSkillTestMode()
    {
        m_SkillTestPanel.gameObject.SetActive(true);
        m_SkillTestPanel.GenerateMenu(this);

        m_ActualEncounterAmbient = m_SkillTestPanel.m_EncounterSound;
    }

    private void SetServiceMode()
    {
        m_ServicePanel.gameObject.SetActive(true);
        m_ServicePanel.GenerateMenu(this);

        m_ActualEncounterAmbient = m_ServicePanel.m_EncounterSound;
    }

    private void SetCarnivalMode()
    {
        m_CarnivalMenu.gameObject.SetActive(true);
        m_CarnivalMenu.GenerateMenu(this);

        m_ActualEncounterAmbient = m_CarnivalMenu.m_EncounterSound;
    }
    private void SetGambleDenMode()
    {
        m_GambleDenMenu.gameObject.SetActive(true);
        m_GambleDenMenu.GenerateMenu(this);

        m_ActualEncounterAmbient = m_GambleDenMenu.m_EncounterSound;
    }

    /// <summary>
    /// Shows a global message with LeaveOrEndTurn as its continuation, then tells the active sub
    /// panel it is finished.
    /// </summary>
    public void DisplayLeaveOrEndTurnMessage(string _message, float _delay)
    {
        uiActionPointLabel.Instance.Hide();
        FTKUI.Instance.EnableGlobalMessage(_message, new ContinueFSM(LeaveOrEndTurn, ContinueFSM.WaitClients.Self), _delay, FTKInput.InputMode.InGameUI, true);
        m_ActiveSubPanel.SendSubPanelFinishedEvent();
    }

    /// <summary>
    /// Like DisplayLeaveOrEndTurnMessage, but the continuation sends "initialize" to the menu FSM
    /// instead of leaving.
    /// </summary>
    public void DisplayReturnMessage(string _message)
    {
        FTKUI.Instance.EnableGlobalMessage(_message, new ContinueFSM(m_MenuFSM.Fsm, "initialize", ContinueFSM.WaitClients.Self), 0f, FTKInput.InputMode.InGameUI, true);
        m_ActiveSubPanel.SendSubPanelFinishedEvent();
    }

    /// <summary>
    /// The main panel is shown before InitializeMenu, which hides it again if a tutorial flasher is
    /// pending.
    /// </summary>
    public void EnableMenu()
    {
        m_MainPanel.gameObject.SetActive(true);
        InitializeMenu(false);
    }

    public void EnableMenuRevival()
    {
        m_MainPanel.gameObject.SetActive(true);
        InitializeMenu(true);
    }

    /// <summary>
    /// Clears all paths and ends the turn through the continue FSM's finishedPOI event.
    /// </summary>
    public void EndTurn()
    {
        Movement.Instance.ClearAllPaths();
        m_ContinueFSM.Continue("finishedPOI");
    }

    public void LeaveOrEndTurn()
    {
        uiActionPointLabel.Instance.Hide();
        CharacterOverworld cow = GameLogic.Instance.GetCurrentCOW();

        OverworldCamera.Instance.m_RtsCamera.m_TargetShift = 0f;

        string event_send = string.Empty;

        // The turn ends when the character waits to respawn, or has 0 action points with auto end
        // turn on; otherwise movement continues. E.g. 0 points with auto end off gives
        // continueMove.
        if (cow.m_WaitForRespawn || (cow.m_CharacterStats.m_ActionPoints == 0 && GameFlow.Instance.GetIsAutoEndTurnOverworld()))
        {
            event_send = "finishedPOI";
            Movement.Instance.ClearAllPaths();
        }
        else
        {
            event_send = "continueMove";
        }

        // The event is stored on m_ContinueFSM before that FSM is passed to EncounterFinish, after
        // spent focus is reset and afterclose listeners are called.
        m_ContinueFSM.SetEvent(event_send);
        cow.m_CharacterStats.ResetSpentFocus(true);
        m_CallEventsByName("afterclose", null);
        cow.EncounterFinish(true, false, false, m_ContinueFSM);
    }

    /// <summary>
    /// Tears down the encounter by playing the exit sound, closing the sub panel, releasing the
    /// offscreen camera so the next InitializeMenu doesn't log an error, and hiding the panel.
    /// </summary>
    public void DisableMenu()
    {
        m_MenuOn = false;

        uiToolTipFocusable.gCanFocus = false;

        if (m_ThisMiniHex && m_ThisMiniHex.m_ExitSoundEvent.m_EventID != 0)
        {
            AudioManager.Instance.AudioEvent(m_ThisMiniHex.m_ExitSoundEvent.m_EventID);
        }
        if (m_ActiveSubPanel)
        {
            m_ActiveSubPanel.m_ZoomFinished = false;
            OverworldCamera.Instance.m_RtsCamera.m_TargetShift = 0f;
            m_ActiveSubPanel.Close();
            m_ActiveSubPanel = null;
        }
        if(m_OffscreenCamera)
        {
            m_OffscreenCamera.StopStream();
            m_OffscreenCamera = null;
        }
        uiCanvasGroupHideDuringSlot.SetAlpha(1f);
        m_MainPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// With one choice the reward is accepted directly, using the same array shape
    /// MultiChoose.OnChoose builds. Otherwise a coordinated ChooseReward message is raised and
    /// ChooseRewardComplete accepts the result. Either way the main panel is hidden, and
    /// LeaveOrEndTurn follows the accept.
    /// </summary>
    public void UseChooseRewardMenu(FTK_chooseReward.ID _chooseId, CharacterOverworld _cow)
    {
        List<MultiChoose> list = FTK_chooseRewardDB.Get(_chooseId).GetChoices();
        if (list.Count == 1)
        {
            uiChooseRewardMenu.AcceptChooseReward(new object[] { list[0].m_Choose, list[0].m_Value, list[0].m_Item }, new ContinueFSM(LeaveOrEndTurn, ContinueFSM.WaitClients.Self));
        }
        else
        {
            MessageCoordinator.Instance.CoordinateMsg(new ContinueFSM(ChooseRewardComplete, ContinueFSM.WaitClients.Self), MessageCoordinator.MessageType.ChooseReward,
                new object[] { new OnlineText(new OnlineText.Data("STR_Choose", false, OnlineText.Data.LocTable.TextMenu), OnlineText.FormatType.None, 0), _chooseId }
                );
        }
        HideMenu();
    }

    /// <summary>
    /// _v is the choice result handed back by the coordinated ChooseReward message.
    /// </summary>
    void ChooseRewardComplete(object _v)
    {
        uiChooseRewardMenu.AcceptChooseReward(_v, new ContinueFSM(LeaveOrEndTurn, ContinueFSM.WaitClients.Self));
    }
    
    /// <summary>
    /// Only hides the main panel; unlike DisableMenu it keeps the sub panel and the offscreen
    /// camera.
    /// </summary>
    public void HideMenu()
    {
        m_MainPanel.gameObject.SetActive(false);
    }

    public void ShowMoreInfo(string _title, string _body)
    {
        uiMoreInfoMenu.Instance.InitializeMessage(_title, true, _body, new ContinueFSM(ContinueFSM.WaitClients.Self), 0.1f);
    }

    /// <summary>
    /// After the sub panel's own zoom handling, a mini encounter whose slot roll allows focus shows
    /// the focus tutorial.
    /// </summary>
    public void ZoomInFinished()
    {
        m_ActiveSubPanel.ZoomInFinished();

        if (m_ThisMiniHex && m_ThisMiniHex.m_MiniHexType == MiniHexInfo.MiniHexType.MiniEncounter)
        {
            MiniEncounter mini = (MiniEncounter)m_ThisMiniHex;
            FTK_slotOutput.ID slotoutput_id = mini.GetDBEntry().m_SlotRoll;
            if (slotoutput_id != FTK_slotOutput.ID.None)
            {
                bool focusable = FTK_slotOutputDB.Get(slotoutput_id).m_CanFocus;
                if (focusable)
                {
                    FTKHelp.FTKTutorial.Instance.ShowTutorial(FTKHelp.FTKTutorial.Type.FocusEncounter, false, true);
                }
            }
        }
    }

    /// <summary>
    /// Finishes the sub panel first, then sends OpenOverworldTreasureChest through the encounter
    /// session with the player and the hex's land id.
    /// </summary>
    public void OpenOverworldTreasureChest(MiniEncounter _miniEncounter, FTKPlayerID _player, MiniEncounterMenuBase _menu)
    {
        _menu.SendSubPanelFinishedEvent();

        EncounterSession.Instance.RPCAllSelf("OpenOverworldTreasureChest", _player, _miniEncounter.m_HexLand.GetHexLandID());
    }
}
