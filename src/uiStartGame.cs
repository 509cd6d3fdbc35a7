/*
 * Drives the title and party-setup front end. It reads cloud states at start-up, connects to
 * Photon with a Steam auth ticket, and routes lobby and room callbacks into a PlayMaker FSM. It
 * also keeps the waiting-room roster, lets local and remote players claim character slots, and
 * then creates the player characters one at a time before everyone enters the game. Most steps are
 * RPCs that the master client starts with RPCAllSelf, so every client runs the same method, while
 * only the master generates or loads the map, seeds randomness and counts readiness. Static fields
 * carry a pending direct join across a scene load to the first Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Photon;
using GridEditor;
using DarkTonic.MasterAudio;
using Steamworks;
using System.Collections;
using MEC;
using FullInspector;
using System;
using UnityEngine.UI;
using Rewired;
using I2.Loc;

/// <summary>
/// Registered through OnOffManager.ISingleton, so Instance stays null until InitializeSingleton has
/// run. The many Instance.X references in its own methods depend on that having happened first.
/// </summary>
public class uiStartGame : FTKNetworkMC, OnOffManager.ISingleton
{
    public StartGameFE.MainScreen m_MainScreen;

    public StartGameFE.GameConfig m_GameConfig;

    public StartGameFE.HouseRule m_HouseRule;

    public StartGameFE.WaitingRoom m_WaitRoom;

    public StartGameFE.uiLoreStore m_LoreStore;

    public StartGameFE.Lobby m_Lobby;

    public StartGameFE.ResumeBrowser m_ResumeBrowser;

    public uiScreen m_BetaDisclamer;

    public uiScreen m_PrepareToDie;

    public Transform m_ChatBoxTarget;

    public uiChatBox m_ChatBoxPrefab;

    public uiCharacterCreateRoot m_CreateCharacterRoot;

    public Transform m_GeneratingMap;

    public Transform m_EnterFahrulButton;

    public FTKSelectable m_RandomizePartyButton;

    public FTKSelectable m_BackToStartButton;

    /// <summary>
    /// When set, AuthTicketCallback connects to the best-ping cloud server. AuthTicketCallback
    /// clears it after every attempt, together with m_ConnectToSpecifcServer, so each flag affects
    /// one connection only.
    /// </summary>
    public bool m_FindBestServer;

    /// <summary>
    /// When set, AuthTicketCallback connects to m_SpecificServer instead of the preferred region.
    /// ConnectToDefaultServer clears it before connecting.
    /// </summary>
    public bool m_ConnectToSpecifcServer;

    /// <summary>
    /// Read only when m_ConnectToSpecifcServer is set. JoinGameDirect overwrites it with the
    /// invited room's region.
    /// </summary>
    public CloudRegionCode m_SpecificServer = CloudRegionCode.us;

    /// <summary>
    /// With m_JoiningOnlineGame set, this makes _OnJoinedLobby join gJoinDirectRoomName by name
    /// instead of showing the lobby. ShowStartPage clears both flags.
    /// </summary>
    public bool m_JoiningDirect = false;

    // Tweakables

    public string m_GameVersion = "1.0";

    public float m_FadeTime = 0.5f;

    /// <summary>
    /// Seconds that WaitingForWebMessage waits for a server warning message before showing the
    /// lobby anyway.
    /// </summary>
    public float m_WebMessageTimeout = 3f;

    // Constants

    public static string SAVE_NAME_SOLO = "solo.bin";

    public static string SAVE_NAME_LMP = "local.bin";

    public static string SAVE_NAME_OMP = "online.bin";

    public static string SAVE_PATH = "save";

    public static string MOD_PATH = "mod";

    /// <summary>
    /// Static field initializers run in declaration order, so SAVE_PATH is already assigned here.
    /// The result is a relative "save" plus separator, unlike GetSavePathSlash, which is rooted at
    /// persistentDataPath.
    /// </summary>
    public static string SAVE_PATH_SLASH = SAVE_PATH + FileSystemHelper.DirectorySeparator;

    /// <summary>
    /// Chooses what LoadGame does. LoadGame loads a save file, and LoadMap only builds an empty
    /// board and logs that it is not supported.
    /// </summary>
    public enum StartMode
    {
        NewGame = 0,
        LoadMap = 1,
        LoadGame = 2,
    }

    /// <summary>
    /// Set by SetLoadGame, SetLoadMap and OnResumeGame, and read by LoadGame on the master.
    /// </summary>
    [NonSerialized]
    public StartMode m_StartMode;

    // Dependencies

    public uiStoryIntroCycle m_StoryIntroCycle;

    public RawImage m_AttractorVideoScreen;

    public PlayMakerFSM m_FSM;

    public FTKTimer m_RefreshListTimer;

    public Text m_ConnectingToServerText;

    public RegionCodeLookup m_RegionCodeLookup;

    /// <summary>
    /// Signature of the callback handed to GameSerialize.Load. LoadGameFinished is the one this
    /// class passes.
    /// </summary>
    public delegate void OnLoadGameFinishedDelegate(GameSerialize _gs);

    // Private members
    bool m_FirstFrame = true;

    /// <summary>
    /// Save file path that LoadGame hands to GameSerialize.Load when resuming.
    /// </summary>
    string m_LoadFileName;

    /// <summary>
    /// Becomes true in EnterFahrulRPC. From then on Update skips the attractor, claim and ready
    /// checks, any player disconnect sends everyone back to the main menu, and Steam lobby invites
    /// are ignored.
    /// </summary>
    [NonSerialized]
    public bool m_GameStarted;

    [NonSerialized]
    public bool m_FahrulEntered;

    /// <summary>
    /// Gates the claim and ready checks in Update. LoadGameFinished and WaitUntilPanningFinished
    /// set it, and ShowStartPage clears it.
    /// </summary>
    bool m_MapReady;

    /// <summary>
    /// Save data loaded while resuming. WaitUntilPanningFinished rebuilds the create UIs from its
    /// players, and AllCowsCreated later calls DeserializeFinal on it.
    /// </summary>
    [NonSerialized]
    public GameSerialize m_GameSerialize;

    /// <summary>
    /// Party size. The master sends it to everyone through SyncStartGameValues, and it bounds slot
    /// claims, the number of create UIs and how many waiting-room players are included.
    /// </summary>
    [NonSerialized]
    [ExplicitSync]
    public int m_ActualMaxCharCount;

    /// <summary>
    /// Filled by GenerateResumeFilename with a path that did not exist at the time of the check.
    /// </summary>
    [NonSerialized]
    public string m_ResumeFilename = string.Empty;

    /// <summary>
    /// Photon IDs captured when character creation starts. Their count is the number of
    /// EnterGameSync readies that EnterGameClientCR waits for, and their order drives the
    /// AllCowsCreated calls.
    /// </summary>
    [NonSerialized]
    public List<int> m_UniqueClients = new List<int>();

    [NonSerialized]
    public SelectScreenCamera.DioramaType m_DioramaType;

    /// <summary>
    /// Kept sorted by ascending m_TurnIndex by RegisterUI. GetNextUnclaimSlot and the turn
    /// assignment in CreatePlayerFinishedRPC rely on that order.
    /// </summary>
    [NonSerialized]
    public List<uiQuickPlayerCreate> m_CreateUIs = new List<uiQuickPlayerCreate>();

    static uiStartGame guiStartGame;

    public static uiStartGame Instance
    {
        get { return guiStartGame; }
    }

    /// <summary>
    /// Recorded on the master in EnterFahrulRPC from whichever input released a button in that
    /// frame.
    /// </summary>
    [NonSerialized]
    public Rewired.ControllerType m_PromptControllerType = ControllerType.Mouse;

    [NonSerialized]
    public uiButtonPromptTag.ControllerModel m_PromptControllerModel;

    [NonSerialized]
    public string m_RoomID = string.Empty;

    /// <summary>
    /// Synced to clients. It switches many steps between building a new party and restoring a saved
    /// one.
    /// </summary>
    [NonSerialized]
    [ExplicitSync]
    public bool m_IsResuming = false;

    [NonSerialized]
    public bool m_IsResumingAutoSave = false;

    /// <summary>
    /// Time of day shown on the title diorama. A resumed run takes it from the saved game info.
    /// </summary>
    [NonSerialized]
    [ExplicitSync]
    public TimeOfDayProperties.TimeOfDay m_ResumeTOD;

    [NonSerialized]
    [ExplicitSync]
    public string m_GameDefName;

    [NonSerialized]
    public bool m_JoiningOnlineGame = false;

    /// <summary>
    /// Localization keys for each game mode's label.
    /// </summary>
    [NonSerialized]
    public Dictionary<GameLogic.GameMode, string> m_GameModeNames = new Dictionary<GameLogic.GameMode, string>
            {
                { GameLogic.GameMode.SinglePlayer, "STR_buttonSolo" },
                { GameLogic.GameMode.Multiplayer, "STR_buttonOnlineCoop" },
                { GameLogic.GameMode.LocalMultiplayer, "STR_buttonLocalCoop" },
            };

    /// <summary>
    /// When true, solo and local co-op games still go through a Photon room via
    /// ConnectToDefaultServer. When false, OnResumeGame2 disconnects and creates an offline room
    /// instead.
    /// </summary>
    public bool m_UseOnlineSinglePlayer = true;

    // Used to track online extra content
    [NonSerialized]
    public bool m_HasCustomSkin = false;
    [NonSerialized]
    public bool m_HasCustomHelmet = false;
    [NonSerialized]
    public bool m_HasCustomBackpack = false;

    /// <summary>
    /// True for a non-master in a multiplayer room. It makes OnPhotonPlayerDisconnected react only
    /// to the host leaving, and OnLeftRoom clears it.
    /// </summary>
    bool m_ThisIsClient;

    /// <summary>
    /// The host's Photon ID, recorded by clients in _OnJoinedRoom so they can tell when the host
    /// leaves.
    /// </summary>
    int m_MasterClientID;

    [NonSerialized]
    public ulong m_SteamLobbyID;

    /// <summary>
    /// These statics keep their values across scene loads. OnLobbyEnter fills them before
    /// restarting, and Start and the first Update read them to join the invited room directly.
    /// </summary>
    public static string gJoinDirectRoomName;
    /// <summary>
    /// Only the first Update of the process shows the PrepareToDie screen. Later scene loads go
    /// straight to the FSM.
    /// </summary>
    public static bool gIsFirstTime = true;
    public static bool gRestartJoinGame = false;
    public static CloudRegionCode gJoinDirectRegion = CloudRegionCode.none;

    static bool m_requestedDeliveries = false;

    /// <summary>
    /// Static and null until GetCloudStates_callback fills it. WaitForAuthenticate polls it, and
    /// ProcessCloudStates expects it to be non-null.
    /// </summary>
    public static ApiCloudStateResponse m_CloudCallbackResponse = null;

    [NonSerialized]
    public GameSerialize.GameInfo m_ResumeGameInfo;

    /// <summary>
    /// Waiting-room roster entry. m_Include says whether the player takes a party slot, and
    /// TrimPotentialPlayers disconnects those without it.
    /// </summary>
    public class PotentialPlayers
    {
        public int m_PhotonPlayerID;

        public string m_PlayerName;

        public bool m_Include;
    }

    [NonSerialized]
    public List<PotentialPlayers> m_PotentialPlayers = new List<PotentialPlayers>();

    /// <summary>
    /// Index of the next character to create in the chain that StartGame begins and
    /// CreatePlayerFinishedRPC continues. The tutorial starts it at -1 so the first increment gives
    /// 0.
    /// </summary>
    int m_CreatePlayerCount;

    /// <summary>
    /// Number of kicked players whose disconnect is still awaited. When OnPhotonPlayerDisconnected
    /// counts it down to zero, it sends Continue to the FSM.
    /// </summary>
    int m_WaitRemovalConfirmCount;

    [NonSerialized]
    public AssignDevice m_FirstClaimDevice = new AssignDevice(AssignDevice.Type.None);

    public AssignDevice m_FirstControllerDevice = new AssignDevice(AssignDevice.Type.None);

    /// <summary>
    /// Kept so AbortConnectToServer can show the reason after the user declines a retry.
    /// </summary>
    DisconnectCause m_DisconnectCause;

    /// <summary>
    /// Key into the client-ready counters used when the master rebuilds create UIs for a resumed
    /// multiplayer game.
    /// </summary>
    static string CreateUIsSync = "CreateUIsSync";

    /// <summary>
    /// Key into the client-ready counters that EnterGameClientCR waits on before entering the game.
    /// </summary>
    static string EnterGameSync = "EnterGameSync";

    // Store group report ID to prevent sending bug report by a different group.
    string m_BugReportGroupReportId = null;

    // Events

    public void InitializeSingleton()
    {
        // Input is initialized before any screen uses it. The FSM stays disabled until
        // OnBetaDisclaimer, WaitForAuthenticate or the first Update enables it and sends its first
        // event.
        FTKInput.Instance.Initialize();

        // Needed for UI events
        guiStartGame = this;

        m_FSM.enabled = false;

        // Disable the attractor screen
        m_AttractorVideoScreen.gameObject.SetActive(false);

        m_GameStarted = false;

        // Development builds get every custom cosmetic flag without checking online extra content.
        if (FTKVersion.Instance.m_IsDevelopment)
        {
            m_HasCustomSkin = true;
            m_HasCustomHelmet = true;
            m_HasCustomBackpack = true;
        }
    }

    public string GetResumeFilename()
    {
        return m_ResumeFilename;
    }

    /// <summary>
    /// Builds a unique run file name in the save folder from the game definition's save ID, the UTC
    /// date and a counter. For ID "x", the name is x_year_month_day_0.run; if that file exists, the
    /// counter goes to 1, and so on until a free name is found. Month and day are not zero-padded.
    /// </summary>
    public void GenerateResumeFilename()
    {
        System.DateTime time = System.DateTime.UtcNow;
        string date = string.Format("_{0}_{1}_{2}", time.Year, time.Month, time.Day);

        int num_iter = 0;
        string savePathSlash = GetSavePathSlash();
        string real_name = GameDefinition.Instance.GetSaveFileID();
        while (true)
        {
            string filename = real_name + date + "_" + num_iter.ToString() + ".run";
            string new_path = savePathSlash + filename;
            if (System.IO.File.Exists(new_path))
            {
                ++num_iter;
            }
            else
            {
                m_ResumeFilename = new_path;
                break;
            }
        }
    }

    /// <summary>
    /// Combines the definition's save file name with a per-mode suffix. A definition saving as
    /// "abc" in single player gives the save folder plus "abc_solo.bin". A mode outside the three
    /// cases leaves the suffix empty, giving "abc_".
    /// </summary>
    public string GetSaveFileFullName(string _gameDefName, GameLogic.GameMode _gamemode)
    {
        string real_name = GameDefManager.Instance.m_GameDefinitions[_gameDefName].m_SaveFilename;
        string saveMode = string.Empty;
        switch (_gamemode)
        {
            case GameLogic.GameMode.SinglePlayer: saveMode = SAVE_NAME_SOLO; break;
            case GameLogic.GameMode.LocalMultiplayer: saveMode = SAVE_NAME_LMP; break;
            case GameLogic.GameMode.Multiplayer: saveMode = SAVE_NAME_OMP; break;
        }

        string file = GetSavePathSlash() + real_name + "_" + saveMode;
        return file;
    }

    /// <summary>
    /// Rooted at Unity's persistentDataPath. GetModPath and GetSavePathSlash both build on it.
    /// </summary>
    public static string GetSavePath()
    {
        string path = Application.persistentDataPath + FileSystemHelper.DirectorySeparator + SAVE_PATH;
        return path;
    }

    public static string GetModPath()
    {
        string path = GetSavePath() + FileSystemHelper.DirectorySeparator + MOD_PATH;
        return path;
    }

    public static string GetSavePathSlash()
    {
        return GetSavePath() + FileSystemHelper.DirectorySeparator;
    }

    /// <summary>
    /// Closing the disclaimer starts the FSM in the same way WaitForAuthenticate does.
    /// </summary>
    public void OnBetaDisclaimer()
    {
        FTKInput.Instance.Close(m_BetaDisclamer);

        m_FSM.enabled = true;
        m_FSM.SendEvent("NewGameLoadScene");
    }

    /// <summary>
    /// Starts the cloud-state request first, so its reply can arrive while WaitForAuthenticate is
    /// still waiting for platform authentication.
    /// </summary>
    public void OnPrepareToDie()
    {
        DaltaRiaApi daltariaapi = new DaltaRiaApi();
        daltariaapi.GetCloudStates(GetCloudStates_callback);

        // Prevent multiple clicks.
        m_PrepareToDie.GetComponentInChildren<UnityEngine.UI.Button>().interactable = false;

        StartCoroutine(WaitForAuthenticate());
    }

    void GetCloudStates_callback(ApiCloudStateResponse pResponse)
    {
        m_CloudCallbackResponse = pResponse;
    }

    /// <summary>
    /// Waits first for the publish platform to finish authenticating, then for the cloud reply.
    /// Only then does it copy the title diorama's time of day and let the FSM load the new-game
    /// scene. The FSM stays disabled until both waits end.
    /// </summary>
    IEnumerator WaitForAuthenticate()
    {
        while (PublishPlatform.Instance.IsAuthenticating)
        {
            yield return null;
        }

        while (m_CloudCallbackResponse == null)
        {
            yield return null;
        }

        Transform title_set = SelectScreenCamera.Instance.m_TitleSet;
        Diorama titleDio = title_set.GetComponent<Diorama>();
        m_ResumeTOD = titleDio.m_PreviewTimeOfDay;
        SetTitleTOD(m_ResumeTOD);

        m_FSM.enabled = true;
        m_FSM.SendEvent("NewGameLoadScene");
        FTKInput.Instance.Close(m_PrepareToDie);
    }

    /// <summary>
    /// Applies the stored cloud reply. The diorama type resets to Normal, and a failed reply leaves
    /// it that way and changes no lore. Category names are compared in upper case, so
    /// "main_start_dio" also matches.
    /// </summary>
    void ProcessCloudStates()
    {
        m_DioramaType = SelectScreenCamera.DioramaType.Normal;

        if (m_CloudCallbackResponse.success)
        {
            foreach (ApiCloudState cloudState in m_CloudCallbackResponse.data)
            {
                // Only a state of exactly 1 selects the Xmas diorama. Any other state keeps
                // Normal.
                if (cloudState.Category.ToUpper() == "MAIN_START_DIO")
                {
                    if (cloudState.State == 1)
                    {
                        m_DioramaType = SelectScreenCamera.DioramaType.Xmas;
                        Debug.Log("Title Dio = " + m_DioramaType);
                    }
                }
                else if (cloudState.Category.ToUpper() == "LORE_ITEM")
                {
                    foreach (FTK_loreItem loreItem in FTK_loreItemDB.GetDB().m_Array)
                    {
                        // Only lore items flagged for cloud checking can match, and IDs are
                        // compared in lower case. The break stops at the first match, so each
                        // cloud state updates at most one item.
                        if (loreItem.m_IsCheckCloud && loreItem.m_ID.ToLower() == cloudState.StateId.ToLower())
                        {
                            FTK_loreItem.ID loreID = FTK_loreItem.GetEnum(loreItem.m_ID);
                            // Any non-zero state counts as available. Making a still-locked item
                            // available marks new lore through GameLogic.
                            bool available = cloudState.State != 0;
                            LorePersistence.Instance.m_CloudAvailable[loreID] = available;
                            if (available)
                            { 
                                if (!loreItem.IsUnlock())
                                {
                                    GameLogic.Instance.SetNewLore();
                                }
                            }
                            Debug.LogFormat("Lorestore item {0} available == {1}",loreItem.m_ID,available);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts an old per-mode save file in place. It loads the file, fills in the game
    /// definition, mode and save time (from the file's last write time), and writes it back
    /// compressed. The file is then renamed to the .run extension. A missing file is skipped, and a
    /// failed compression leaves the file untouched and reports a stat.
    /// </summary>
    void MigrateSaveFile(string _gameDef, GameLogic.GameMode _gameType)
    {
        string file = GetSaveFileFullName(_gameDef, _gameType);
        if (System.IO.File.Exists(file))
        {
            GameSerialize gs = GameSerialize.GetGameSerialize(file);

            // Patch new fields
            gs.m_GameInfo.m_GameDefinition = _gameDef;
            gs.m_GameInfo.m_GameType = _gameType;
            gs.m_GameInfo.m_SaveTime = System.IO.File.GetLastWriteTimeUtc(file);

            string newFileContent = SerializationHelpers.SerializeToContent<GameSerialize, FullSerializerSerializer>(gs);
            byte[] compressedContent = GameSerialize.Compress(newFileContent);
            if (compressedContent != null)
            {
                System.IO.File.WriteAllBytes(file, compressedContent);
                // ChangeExtension swaps the trailing .bin for .run, so the file keeps its base
                // name.
                System.IO.File.Move(file, System.IO.Path.ChangeExtension(file, ".run"));
            }
            else
            {
                Debug.Log("Save game compress failed");
                FTKGameStats.Inst.SendCustomStats("zipError", new Dictionary<string, object>() { { "Func", "SaveGame" } }); //FTK Metrics
            }
        }
    } 

    /// <summary>
    /// Tries all three mode-specific save files for every game definition. MigrateSaveFile skips
    /// files that do not exist.
    /// </summary>
    void MigrateSaveFiles()
    {
        foreach (GameDefinition def in GameDefManager.Instance.m_GameDefinitions.Values)
        {
            MigrateSaveFile(def.name, GameLogic.GameMode.SinglePlayer);
            MigrateSaveFile(def.name, GameLogic.GameMode.Multiplayer);
            MigrateSaveFile(def.name, GameLogic.GameMode.LocalMultiplayer);
        }
    }

    /// <summary>
    /// Accepts every version string.
    /// </summary>
    bool SupportSaveGameVersion(string _saveVersion)
    {
        return true;
    }

    /// <summary>
    /// Resets the setup state for a fresh visit to the title page. It clears the create UIs, roster
    /// and client lists, resume info, map readiness and join flags. It also applies cloud states
    /// and restores the diorama's own preview time of day.
    /// </summary>
    public void ShowStartPage()
    {
        // Updated Cloud Controlled menu items
        ProcessCloudStates();

        // Submit stats when the game is questionable
        StatsAchievements.StatsCollector.DoSubmit();

        // Must run after ProcessCloudStates, which chooses m_DioramaType.
        SelectScreenCamera.Instance.SetForTitle(m_DioramaType);

        DiscordController.Instance.UpdatePresence();

        m_CreateUIs.Clear();
        m_PotentialPlayers.Clear();
        m_UniqueClients.Clear();

        m_MainScreen.Show();

        m_EnterFahrulButton.gameObject.SetActive(false);

        m_IsResuming = false;
        m_ResumeGameInfo = null;

        m_MapReady = false;

        AudioManager.Instance.AudioEvent("Stop_main_menu_fire_lp", null);


        Transform title_set = SelectScreenCamera.Instance.m_TitleSet;
        Diorama titleDio = title_set.GetComponent<Diorama>();
        m_ResumeTOD = titleDio.m_PreviewTimeOfDay;
        SetTitleTOD(m_ResumeTOD);

        m_JoiningOnlineGame = false;
        m_JoiningDirect = false;
    }

    public void ShowGameConfig()
    {
        m_GameConfig.Show();
    }

    public void ShowWaitingRoom()
    {
        m_WaitRoom.Show();
    }

    public void ShowResumeBrowser()
    {
        m_ResumeBrowser.Show();
    }

    /// <summary>
    /// Closes the current screen before showing the lobby, so the lobby replaces it.
    /// </summary>
    public void ShowLobby()
    {
        uiScreen.CloseCurrent();
        m_Lobby.Show();
    }

    public bool IsPhotonServerConnected => PhotonNetwork.connectionState == ConnectionState.Connected;

    /// <summary>
    /// Reads the title diorama's current preview time of day without changing it.
    /// </summary>
    public TimeOfDayProperties.TimeOfDay GetStartGameTOD()
    {
        Transform title_set = SelectScreenCamera.Instance.m_TitleSet;
        Diorama titleDio = title_set.GetComponent<Diorama>();
        return titleDio.m_PreviewTimeOfDay;
    }

    /// <summary>
    /// Setting the field alone does not relight the scene. PreviewLighting applies the new time of
    /// day.
    /// </summary>
    public void SetTitleTOD(TimeOfDayProperties.TimeOfDay _tod)
    {
        Transform title_set = SelectScreenCamera.Instance.m_TitleSet;
        Diorama titleDio = title_set.GetComponent<Diorama>();
        titleDio.m_PreviewTimeOfDay = _tod;
        titleDio.PreviewLighting();
    }

    /// <summary>
    /// Counts the create UIs owned by this machine's Photon player, whatever device claimed them.
    /// </summary>
    public int GetNumLocalPlayer()
    {
        int num_player = 0;

        foreach (uiQuickPlayerCreate uiqpc in m_CreateUIs)
        {
            if (uiqpc.m_PhotonID == PhotonNetwork.player.ID)
            {
                num_player++;
            }
        }
        return num_player;
    }

    /// <summary>
    /// Slots this machine may still hold: the party size minus the number of other Photon players.
    /// With a party of 4 and one other player, the result is 3.
    /// </summary>
    public int GetMaxLocalSlot()
    {
        return Instance.m_ActualMaxCharCount - PhotonNetwork.otherPlayers.Length;
    }

    /// <summary>
    /// Finds the slot index that the next claim will fill. It returns m_ActualMaxCharCount when
    /// none is free, which UpdateClaimController treats as full.
    /// </summary>
    public int GetNextUnclaimSlot()
    {
        int _UnclaimSlot;
        // When resuming, every saved character already has a create UI. The first one with Photon
        // ID -1 is free; if none is, the party is full.
        if (m_IsResuming)
        {
            _UnclaimSlot = Instance.m_ActualMaxCharCount;
            for (int i = 0; i < m_CreateUIs.Count; ++i)
            {
                uiQuickPlayerCreate curCreateUI = m_CreateUIs[i];
                if (curCreateUI.m_PhotonID == -1)
                {
                    _UnclaimSlot = i;
                    break;
                }
            }
        }
        else
        {
            // For a new game, the UIs are sorted by turn index, so the first gap is found by
            // counting. Turn indices 0, 1, 3 return 2, and 0, 1, 2 return 3.
            _UnclaimSlot = 0;
            for (int i = 0; i < m_CreateUIs.Count; ++i)
            {
                uiQuickPlayerCreate curCreateUI = m_CreateUIs[i];
                if (_UnclaimSlot < curCreateUI.m_TurnIndex)
                {
                    break;
                }
                ++_UnclaimSlot;
            }
        }
        return _UnclaimSlot;
    }

    /// <summary>
    /// Prepares a resume from a given file, difficulty and time of day without going through the
    /// resume browser.
    /// </summary>
    public void SetLoadGame(string _gamefile, GameDifficulty.DifficultyType _diff, TimeOfDayProperties.TimeOfDay _tod)
    {
        m_LoadFileName = _gamefile;
        m_StartMode = StartMode.LoadGame;
        m_IsResuming = true;
        GameFlow.Instance.SetGameModeDifficulty(_diff);
        m_ResumeTOD = _tod;
    }

    public void SetLoadMap(string _gamefile)
    {
        m_LoadFileName = _gamefile;
        m_StartMode = StartMode.LoadMap;
    }

    /// <summary>
    /// Sets up a resume from a run picked in the resume browser. It sets the load file, the static
    /// game mode and the saved time of day, then connects through OnResumeGame2.
    /// </summary>
    public void OnResumeGame(StartGameFE.ResumeBrowser.RunInfo _runInfo)
    {
        FTKGameStats.Inst.m_ResumeGame++; //FTK Metrics 

        m_IsResuming = true;

        m_StartMode = StartMode.LoadGame;
        m_LoadFileName = _runInfo.m_Filename;
        // Any mode other than solo or local co-op resumes as online multiplayer.
        if (GameLogic.Instance.m_GameMode == GameLogic.GameMode.SinglePlayer)
        {
            GameLogic.gGameMode = GameLogic.GameMode.SinglePlayer;
        }
        else if (GameLogic.Instance.m_GameMode == GameLogic.GameMode.LocalMultiplayer)
        {
            GameLogic.gGameMode = GameLogic.GameMode.LocalMultiplayer;
        }
        else
        {
            GameLogic.gGameMode = GameLogic.GameMode.Multiplayer;
        }

        m_ResumeGameInfo = _runInfo.m_GameInfo;

        m_ResumeTOD = m_ResumeGameInfo.m_TOD;

        OnResumeGame2();
    }

    /// <summary>
    /// Connects for the chosen mode. Solo and local co-op use the default Photon server when
    /// m_UseOnlineSinglePlayer is set, or disconnect and create an offline room otherwise.
    /// Multiplayer creates the game at once if already connected, or connects first.
    /// </summary>
    public void OnResumeGame2()
    {
        if (GameLogic.gGameMode == GameLogic.GameMode.SinglePlayer)
        {
            GameLogic.Instance.m_GameMode = GameLogic.GameMode.SinglePlayer;
            if (m_UseOnlineSinglePlayer)
            {
                ConnectToDefaultServer();
            }
            else
            {
                if (IsPhotonServerConnected)
                {
                    PhotonNetwork.Disconnect();
                }
                GameLogic.Instance.CreateOfflineRoom("OfflineSinglePlayer");
            }
        }
        else if (GameLogic.gGameMode == GameLogic.GameMode.LocalMultiplayer)
        {
            GameLogic.Instance.m_GameMode = GameLogic.GameMode.LocalMultiplayer;
            if (m_UseOnlineSinglePlayer)
            {
                ConnectToDefaultServer();
            }
            else
            {
                if (uiStartGame.Instance.IsPhotonServerConnected)
                {
                    PhotonNetwork.Disconnect();
                }
                GameLogic.Instance.CreateOfflineRoom("OfflineMultiPlayer");
            }
        }
        else
        {
            GameLogic.Instance.m_GameMode = GameLogic.GameMode.Multiplayer;
            if (uiStartGame.Instance.IsPhotonServerConnected)
            {
                // Already connnect to lobby
                m_GameConfig.CreateGame(true);
            }
            else
            {
                ConnectToDefaultServer();
            }
        }
    }

    #region Resume Sync

    /// <summary>
    /// In offline mode there is no server to relay through, so the RPC method is called directly.
    /// Either way, StatsSyncComplete resumes the FSM when the sync finishes.
    /// </summary>
    public void SyncStats()
    {
        Debug.Log("Sync Stats");

        if (PhotonNetwork.offlineMode)
        {
            SyncStatsRPC(new ContinueFSM(StatsSyncComplete), null);
        }
        else
        {
            RPCAllViaServer("SyncStatsRPC", new ContinueFSM(StatsSyncComplete), null);
        }
    }

    /// <summary>
    /// Merges lore unlocks across clients. A call with null unlocks makes each client record its
    /// own unlock and reveal flags, then broadcast them to the others. A call that carries unlocks
    /// merges them into the shared array without broadcasting again.
    /// </summary>
    [PunRPC]
    public void SyncStatsRPC(ContinueFSM _cfsm, GameLogic.SharedUnlocks[] _unlocks)
    {
        bool share_stats = false;
        if (_unlocks == null)
        {
            // One entry per lore item in database order. The arrays are sized from the ID enum
            // with one entry fewer.
            Array enum_values = Enum.GetValues(typeof(FTK_loreItem.ID));
            GameLogic.Instance.m_SharedUnlocks = new GameLogic.SharedUnlocks[enum_values.Length-1];
            _unlocks = new GameLogic.SharedUnlocks[enum_values.Length-1];

            int i = 0;
            foreach (FTK_loreItem _lr in FTK_loreItemDB.GetDB().GetArray())
            {
                GameLogic.SharedUnlocks unlock = _lr.IsUnlock() ? GameLogic.SharedUnlocks.Unlock : 0;
                unlock = unlock | (_lr.IsReveal() ? GameLogic.SharedUnlocks.Reveal : 0);
                _unlocks[i] = unlock;
                GameLogic.Instance.m_SharedUnlocks[i] = unlock;
                ++i;
            }

            share_stats = true;
        }
        else
        {
            FTK_loreItemDB loreDB = FTK_loreItemDB.GetDB();
            int sharedCount = GameLogic.Instance.m_SharedUnlocks != null ? GameLogic.Instance.m_SharedUnlocks.Length : 0;
            // Uses the shortest of the incoming array, the database and the shared array, so
            // clients with different sizes do not index past any of them.
            int count = Math.Min(_unlocks.Length, Math.Min(loreDB.m_Array.Length, sharedCount));
            for (int i = 0; i < count; ++i)
            {
                FTK_loreItem _lr = loreDB.m_Array[i];
                try
                {
                    // Items that require everyone combine with AND, and the others with OR. Local
                    // Unlock|Reveal merged with remote Reveal gives Reveal under AND, and
                    // Unlock|Reveal under OR.
                    if (_lr.GetStatistic().m_ShareStatsRequireAll)
                    {
                        GameLogic.Instance.m_SharedUnlocks[i] = GameLogic.Instance.m_SharedUnlocks[i] & _unlocks[i];
                    }
                    else
                    {
                        GameLogic.Instance.m_SharedUnlocks[i] = GameLogic.Instance.m_SharedUnlocks[i] | _unlocks[i];
                    }
                }
                catch(Exception)
                {
                    Debug.Log(_lr.m_ID);
                }

                _unlocks[i] = GameLogic.Instance.m_SharedUnlocks[i];
            }
        }

        // Only the client that built its own list shares it, and only when other players exist.
        // The receivers continue straight away because share_stats stays false for them.
        if (share_stats && PhotonNetwork.playerList.Length > 1)
        {
            System.Action continueCaller = () =>
            {
                _cfsm.Continue();
            };
            // The original continuation is wrapped in a new ContinueFSM that waits on all clients
            // but this one, instead of being called at once.
            RPCAllButSelf("SyncStatsRPC", new ContinueFSM(continueCaller, ContinueFSM.WaitClients.AllButSelf), _unlocks);
        }
        else
        {
            _cfsm.Continue();
        }
    }

    /// <summary>
    /// Resumes the FSM, which paused while stats were synced.
    /// </summary>
    void StatsSyncComplete()
    {
        Instance.m_FSM.SendEvent("Continue");
    }

	#endregion

    /// <summary>
    /// Resumes keep the saved preferred start realms. A new game passes null.
    /// </summary>
    public void ShowCreateCharacterMC()
    {
        FTK_realm.ID[] startRealm = null;
        if (m_ResumeGameInfo != null && m_ResumeGameInfo.m_PreferredStartRealms != null)
        {
            startRealm = m_ResumeGameInfo.m_PreferredStartRealms;
        }

        // In a multiplayer game, non-master clients initialize the definition inside
        // ShowCreateCharacter instead.
        if (!GameLogic.Instance.IsMultiplayer())
        {
            GameDefinition.Instance.Initialize(startRealm);
        }

        ShowCreateCharacter(m_GameDefName, startRealm);
    }

    /// <summary>
    /// Sent by the master so every client shares the resume flag, party size, difficulty, rules and
    /// random seed. The life pool is taken from the rules only for a new game, so a resume does not
    /// reset it.
    /// </summary>
    [PunRPC]
    public void SyncStartGameValues(bool _isResuming, int _playerCount, GameDifficulty.DifficultyType _dt, GameFlow.Rules2 _rules, int _seed)
    {
        m_IsResuming = _isResuming;
        m_ActualMaxCharCount = _playerCount;
        GameFlow.Instance.SetGameModeDifficulty(_dt);
        GameFlow.Instance.m_Rules = _rules;
        GameFlow.Instance.m_Random = new FTKRandom(_seed);
        if (!_isResuming)
        {
            GameFlow.Instance.SetLifePool((int)_rules.m_Params.GetValueOrDefault(FTK_gameParams.ID.lifePool));
        }
    }

    /// <summary>
    /// Opens character creation on every client that receives it. Non-masters initialize the game
    /// definition and send ClientEnd to their FSM. The master syncs start values, then either loads
    /// the save or generates the map.
    /// </summary>
    [PunRPC]
    public void ShowCreateCharacter(string _gameDefName, FTK_realm.ID[] _preferredStartRealm)
    {
        DiscordController.Instance.UpdatePresence(true);

        m_GameDefName = _gameDefName;

        if (!IsMasterClient)
        {
            GameDefinition.Instance.Initialize(_preferredStartRealm);

            //turn on the client coop button
            Instance.m_FSM.SendEvent("ClientEnd");
        }

        // Keeps the room listed but closed, so no one new can join once character creation starts.
        PhotonNetwork.room.visible = true;
        PhotonNetwork.room.open = false;

        uiScreen.CloseCurrent();

        // Captures the players present at this moment. Later readiness counts and AllCowsCreated
        // calls are measured against this list.
        m_UniqueClients.Clear();
        foreach (PhotonPlayer p in PhotonNetwork.playerList)
        {
            m_UniqueClients.Add(p.ID);
        }

        AudioManager.Instance.AudioEvent("Play_main_menu_fire_lp", null);
        AudioManager.Instance.AudioEvent("Mute_All_Exploration_Audio", null);

        m_CreateCharacterRoot.Show();

        bool create_UI = false;

        // Cleared before map creation, so FlashGeneratingMapCoroutine waits for a fresh map.
        GameFlowMC.Instance.m_IsMapReady = false;
        if (IsMasterClient)
        {
            // The seed is drawn from 0 up to int.MaxValue minus one, because the upper bound of
            // the integer Random.Range is exclusive.
            RPCAllSelf("SyncStartGameValues", m_IsResuming, m_ActualMaxCharCount, GameFlow.Instance.m_GameDifficultyType, GameFlow.Instance.m_Rules, UnityEngine.Random.Range(0, int.MaxValue));

            if (m_IsResuming)
            {
                SetTitleTOD(m_ResumeTOD);

                LoadGame(LoadGameFinished);
            }
            else
            {
                // Start making the map
                StartCoroutine(CreateMap());
                // Only a new game lets the randomize control be enabled after the camera pan.
                // Resumes and clients pass false.
                create_UI = true;

                // Solo play gets every slot's create UI up front. In multiplayer, slots are
                // claimed one by one.
                if (GameLogic.Instance.IsSinglePlayer())
                {
                    CreateAllCreatePlayerUIs();
                }
            }
        }
        else
        {
            SetTitleTOD(m_ResumeTOD);
        }
        m_GeneratingMap.gameObject.SetActive(true);
        StartCoroutine(FlashGeneratingMapCoroutine(create_UI));
    }

    /// <summary>
    /// Builds one create UI per party slot, each with its default character name and no serialized
    /// data.
    /// </summary>
    void CreateAllCreatePlayerUIs()
    {
        for (int i = 0; i < m_ActualMaxCharCount; ++i)
        {
            string defaultName = uiQuickPlayerCreate.GetCharacterName(i);
            m_CreateCharacterRoot.CreateUI(i, defaultName, string.Empty);
        }
    }

    /// <summary>
    /// Callback from GameSerialize.Load. In solo play it rebuilds each slot's create UI from the
    /// saved player data.
    /// </summary>
    public void LoadGameFinished(GameSerialize _gs)
    {
        m_GameSerialize = _gs;

        if (GameLogic.Instance.IsSinglePlayer())
        {
            for (int i = 0; i < m_ActualMaxCharCount; ++i)
            {
                string uiString = SerializationHelpers.SerializeToContent<PlayerSerialize, FullSerializerSerializer>(m_GameSerialize.m_PlayerSerialize[i]);
                string charName = m_GameSerialize.m_PlayerSerialize[i].m_CharacterName;
                m_CreateCharacterRoot.CreateUI(i, charName, uiString);
            }
        }

        m_MapReady = true;
    }

    /// <summary>
    /// Keeps the hint fully visible until the given stop time, then fades it out over one second
    /// before hiding it. Halfway through the fade, alpha is 0.5.
    /// </summary>
    IEnumerator UpdateDidYouKnow(float _DidYouKnowStopTime)
    {
        // Time to do nothing, but be friendly and reasonable time for user to read.
        while (Time.time < _DidYouKnowStopTime)
        {
            yield return null;
        }

        //  fading time
        float _fadeDuration = 1.0f;
        float _DidYouKnowEndTime = Time.time + _fadeDuration;
        while (Time.time < _DidYouKnowEndTime)
        {
            // alpha goes from 1 to 0.0
            float _alphaValue = Mathf.Clamp01((_DidYouKnowEndTime - Time.time) / _fadeDuration);

            m_CreateCharacterRoot.m_DidyYouKnow.m_CanvasGroup.alpha = _alphaValue;
            yield return null;
        }

        // disable the Did you know
        m_CreateCharacterRoot.m_DidyYouKnow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Blinks the generating-map marker, 0.75 s on and 0.4 s off, until the map is ready and, in
    /// solo play, every slot has a create UI. It then pans the camera and waits for the pan to
    /// finish.
    /// </summary>
    IEnumerator FlashGeneratingMapCoroutine(bool enableRandomize)
    {
        const float onTime = 0.75f;
        const float offTime = 0.4f;

        // In solo play the loop also waits until m_CreateUIs reaches the party size.
        while (!GameFlowMC.Instance.m_IsMapReady ||
            (m_CreateUIs.Count != m_ActualMaxCharCount && GameLogic.Instance.IsSinglePlayer()))
        {
            m_GeneratingMap.gameObject.SetActive(true);
            if (IsMasterClient)
            {
                // The master uses unscaled real time and syncs m_IsMapReady every frame, so
                // clients learn that the map is ready. Clients only wait, using scaled time.
                var stopTime = Time.realtimeSinceStartup + onTime;
                while( Time.realtimeSinceStartup < stopTime )
                {
                    GameFlowMC.Instance.SyncMember("m_IsMapReady");
                    yield return null;
                }
            }
            else
            {
                yield return new WaitForSeconds(onTime);
            }
            m_GeneratingMap.gameObject.SetActive(false);
            if (IsMasterClient)
            {
                var stopTime = Time.realtimeSinceStartup + offTime;
                while (Time.realtimeSinceStartup < stopTime)
                {
                    GameFlowMC.Instance.SyncMember("m_IsMapReady");
                    yield return null;
                }
            }
            else
            {
                yield return new WaitForSeconds(offTime);
            }
        }

        // A last sync after the loop makes sure clients see the final ready value.
        if (IsMasterClient)
        {
            GameFlowMC.Instance.SyncMember("m_IsMapReady");
        }

        SelectScreenCamera.Instance.GetComponent<Animator>().SetTrigger("pan");

        m_GeneratingMap.gameObject.SetActive(false);

        StartCoroutine(WaitUntilPanningFinished(enableRandomize));
    }

    /// <summary>
    /// Polls animator layer 0 until its state is named "complete". It then shows the creation UI
    /// and marks the map ready, which enables the claim and ready checks in Update.
    /// </summary>
    IEnumerator WaitUntilPanningFinished(bool _enableRandomize)
    {
        Animator anim = SelectScreenCamera.Instance.GetComponent<Animator>();
        while (true)
        {
            AnimatorStateInfo si = anim.GetCurrentAnimatorStateInfo(0);
            if (si.IsName("complete"))
            {
                break;
            }
            yield return null;
        }

        m_CreateCharacterRoot.m_UIRoot.gameObject.SetActive(true);
        foreach (var create_ui in m_CreateUIs)
        {
            create_ui.transform.localPosition = Vector3.zero;
        }

        m_MapReady = true;

        if (GameLogic.Instance.IsSinglePlayer())
        {
            if (!m_IsResuming)
            {
                // The first create UI goes to the first roster entry, and so on. Slots beyond the
                // roster fall back to this machine's player.
                int index = 0;
                foreach (var create_ui in m_CreateUIs)
                {
                    int assignID = PhotonNetwork.player.ID;
                    if (index < m_PotentialPlayers.Count)
                    {
                        assignID = m_PotentialPlayers[index].m_PhotonPlayerID;
                    }

                    create_ui.AssignPhotonID(assignID, AssignDevice.Type.None);
                    index++;
                }

                // Focuses the first slot's name input. This relies on at least one create UI
                // existing.
                FTKInput.Instance.SetFocus(m_CreateUIs[0].m_InputFocus, m_CreateUIs[0].m_PlayerNameInput.m_TextButton, false);
            }
            else
            {
                foreach (var create_ui in m_CreateUIs)
                {
                    create_ui.AssignPhotonID(PhotonNetwork.player.ID, AssignDevice.Type.None);
                }
            }
        }
        else
        {
            // In multiplayer, every Rewired player switches from the default map to the
            // slot-selection map, so button presses claim slots.
            foreach (Player p in ReInput.players.AllPlayers)
            {
                FTKInput.Instance.EnableMapping(p, FTKInput.Instance.m_MapDefault, false);
                FTKInput.Instance.EnableMapping(p, FTKInput.Instance.m_MapSelectSlot, true);
            }

            m_CreateCharacterRoot.RemoveFromSelectable(m_CreateCharacterRoot.m_StartButton);
            m_CreateCharacterRoot.m_StartButton.gameObject.SetActive(false);
            m_CreateCharacterRoot.m_BackButton.gameObject.SetActive(false);
            m_CreateCharacterRoot.m_RandomizeButton.gameObject.SetActive(false);

            if (m_IsResuming)
            {
                m_CreateCharacterRoot.RemoveFromSelectable(m_CreateCharacterRoot.m_RandomizeButton);
                m_CreateCharacterRoot.m_RandomizeButton.gameObject.SetActive(false);

                if (IsMasterClient)
                {
                    // Recreates one create UI per saved player, then waits for clients to
                    // acknowledge CreateUIsSync before CreateUIFinished tells everyone to show
                    // slot selection.
                    for (int i = 0; i < m_GameSerialize.m_PlayerSerialize.Length; ++i)
                    {
                        string uiString = SerializationHelpers.SerializeToContent<PlayerSerialize, FullSerializerSerializer>(m_GameSerialize.m_PlayerSerialize[i]);
                        string charName = m_GameSerialize.m_PlayerSerialize[i].m_CharacterName;
                        m_CreateCharacterRoot.CreateUI(i, charName, uiString);

                        WaitForClientRPCComplete(CreateUIsSync, CreateUIFinished);
                    }
                }
            }
            else
            {
                m_CreateCharacterRoot.ShowSelectSlot();
                uiItemIcon.SetNavigatePairLeftRight(m_CreateCharacterRoot.m_BackButton, m_CreateCharacterRoot.m_RandomizeButton);
            }
        }
    }

    /// <summary>
    /// Runs after clients confirm CreateUIsSync, so every client shows slot selection at the same
    /// time.
    /// </summary>
    void CreateUIFinished()
    {
        RPCAllSelf("ShowSelectSlotRPC", null);
    }
    
    [PunRPC]
    public void ShowSelectSlotRPC()
    {
        m_CreateCharacterRoot.ShowSelectSlot();
    }

    /// <summary>
    /// Randomizing the party stays possible only while at least one slot is not ready.
    /// </summary>
    public void OnPlayerReady()
    {
        m_RandomizePartyButton.GetComponent<Button>().interactable = !GetAllPlayersReady();
    }

    /// <summary>
    /// Returns true for an empty list.
    /// </summary>
    public bool GetAllPlayersReady()
    {
        foreach (uiQuickPlayerCreate info in m_CreateUIs)
        {
            if (!info.m_IsReady)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Does nothing unless every create UI is ready. In multiplayer, turnless dungeons are turned
    /// off as soon as any roster player has a slot claimed by a controller.
    /// </summary>
    public void EnterFahrul()
    {
        bool areAllPlayersReady = GetAllPlayersReady();
        if (!areAllPlayersReady)
        {
            return;
        }

        bool is_turnless_dungeon_allowed = true;
        if (GameLogic.Instance.IsMultiplayer())
        {
            foreach (var potentialPlayer in m_PotentialPlayers)
            {
                var controllerInputPlayers = new List<string>();
                foreach (var createUI in m_CreateUIs)
                {
                    // Slots are keyed by device type plus controller ID, so one controller driving
                    // two slots counts once. Only whether the list is empty affects the result.
                    if (createUI.m_PhotonID == potentialPlayer.m_PhotonPlayerID &&
                        createUI.m_ClaimDevice.m_Type == AssignDevice.Type.Controller)
                    {
                        var input = createUI.m_ClaimDevice.m_Type.ToString();
                        input += createUI.m_ClaimDevice.ControllerID;
                        if (!controllerInputPlayers.Contains(input))
                        {
                            controllerInputPlayers.Add(input);
                        }
                    }
                }

                if (controllerInputPlayers.Count > 0)
                {
                    is_turnless_dungeon_allowed = false;
                    break;
                }
            }
        }

        Debug.LogFormat("Can do turnless dungeon: {0}", is_turnless_dungeon_allowed);
        bool keyboardPlayerPresent = false;

        if (!keyboardPlayerPresent)
        {
            m_IsResumingAutoSave = false;
            // A resumed game keeps whether its save was an autosave.
            if(m_IsResuming)
            {
                m_IsResumingAutoSave = m_GameSerialize.m_GameStates.m_IsAutoSave;
            }
            RPCAllSelf("EnterFahrulRPC", m_IsResuming, m_IsResumingAutoSave, is_turnless_dungeon_allowed);
        }
    }

    /// <summary>
    /// Runs on every client to leave character creation. The master also records the prompt
    /// controller and picks the next step. A new game with a text intro coordinates the intro
    /// story, and every other case fades to black and calls StartGame.
    /// </summary>
    [PunRPC]
    public void EnterFahrulRPC(bool _isResuming, bool _isResumingAutoSave, bool _isTurnlessDungeon)
    {
        Debug.Log("EnterFahrulRPC " + GameFlow.Instance.m_GameDifficultyType);
        EncounterSession.Instance.m_IsTurnlessDungeon = _isTurnlessDungeon;

        AudioManager.Instance.AudioEvent("Stop_main_menu_fire_lp", null);

        m_CreateCharacterRoot.m_DidyYouKnow.gameObject.SetActive(false);

        m_GameStarted = true;

        // Pending lore points are reset for every new session, and the first stage's progress
        // unlock runs when the definition asks for it.
        LorePersistence.Instance.m_PendingLorePoints = 0;
        if (GameDefinition.Instance.m_UnlockProgress)
        {
            GameDefinition.Instance.m_StagesArray[0].UnlockProgress();
        }

        m_IsResuming = _isResuming;
        m_IsResumingAutoSave = _isResumingAutoSave;

        if (IsMasterClient)
        {
            m_EnterFahrulButton.GetComponent<Button>().interactable = false;

            // A left mouse release in this frame selects mouse prompts. Otherwise the prompt model
            // comes from the first joystick that released a button, and the model stays unchanged
            // when none did.
            if (Input.GetMouseButtonUp(0))
            {
                m_PromptControllerType = ControllerType.Mouse;
            }
            else
            {
                m_PromptControllerType = ControllerType.Joystick;

                // Loop through all joysticks.
                for (int i = 0; i < FTKInput.Instance.m_SystemPlayer.controllers.joystickCount; i++)
                {
                    var joystick = FTKInput.Instance.m_SystemPlayer.controllers.Joysticks[i];

                    if (joystick.GetAnyButtonUp())
                    {
                        m_PromptControllerModel = uiButtonPromptTag.NameToModel(joystick.name);
                        break;
                    }
                }
            }
        }

        AudioManager.Instance.MainMenuToGameStartMusic();

        m_CreateCharacterRoot.gameObject.SetActive(false);

        if (IsMasterClient)
        {
            if (!m_IsResuming)
            {
                if (GameDefinition.Instance.m_HasTextIntro)
                {
                    MessageCoordinator.Instance.CoordinateMsg(new ContinueFSM(m_FSM.Fsm, "Continue", ContinueFSM.WaitClients.Self), MessageCoordinator.MessageType.IntroStory);
                }
                else
                {
                    FTKUI.Instance.FadeToBlack(new ContinueFSM(StartGame));
                }
            }
            else
            {
                FTKUI.Instance.FadeToBlack(new ContinueFSM(StartGame));
            }
        }
        else
        {
            FTKUI.Instance.FadeToBlack(new ContinueFSM(StartGame));
        }
    }

    /// <summary>
    /// Only the master acts. The tutorial spawns fixed characters directly. Other games create the
    /// first character from create UI 0, and CreatePlayerFinishedRPC creates each later one.
    /// </summary>
    public void StartGame()
    {
        if (IsMasterClient)
        {
            GameLogic.Instance.SyncMember("m_GameMode");

            m_CreatePlayerCount = 0;
            if (GameDefinition.Instance.m_GUID == GameDefManager.Instance.m_TutorialGUID)
            {
                // Starting at -1 makes the increment in CreatePlayerFinishedRPC produce 0, which
                // routes the tutorial to AllCowsCreated.
                m_CreatePlayerCount = -1;

                // THIS-IS-A-TUTORIAL-NO-RANDOM-UI-STUFF

                FTK_playerGameStart.ID[] ids = new FTK_playerGameStart.ID[] { FTK_playerGameStart.ID.blacksmith, FTK_playerGameStart.ID.hunter, FTK_playerGameStart.ID.scholar };
                FTK_playerGameStart.SkinType[] skins = new FTK_playerGameStart.SkinType[] { FTK_playerGameStart.SkinType.Female, FTK_playerGameStart.SkinType.Male, FTK_playerGameStart.SkinType.Male };
                // The ids and skins arrays hold three entries, so GameFlowMC.gMaxPlayers must not
                // exceed three. Colors are picked at random from the create-UI prefab's arrays.
                for (int i = 0; i < GameFlowMC.gMaxPlayers; ++i)
                {
                    Color mainColor = m_CreateCharacterRoot.m_CreateUIPrefab.m_MainColorArray[UnityEngine.Random.Range(0, m_CreateCharacterRoot.m_CreateUIPrefab.m_MainColorArray.Length)];
                    Color skinColor = m_CreateCharacterRoot.m_CreateUIPrefab.m_SkinColorArray[UnityEngine.Random.Range(0, m_CreateCharacterRoot.m_CreateUIPrefab.m_SkinColorArray.Length)];
                    Color hairColor = m_CreateCharacterRoot.m_CreateUIPrefab.m_HairColorArray[UnityEngine.Random.Range(0, m_CreateCharacterRoot.m_CreateUIPrefab.m_HairColorArray.Length)];

                    var start_hex_land = FTKHub.Instance.m_StartPOI.m_HexLand;

                    string nameStr = FTKHub.Localized<Google2u.TextMisc>("STR_Player") + " " + (i + 1).ToString();

                    // The instantiation data gives each character its slot, owner, name, class,
                    // start hex, colors and skin, with no custom helmet, backpack or armor.
                    var photonObj = PhotonNetwork.Instantiate(
                        FTKHub.Instance.m_PlayerPrefab.name,
                        Vector3.zero,
                        Quaternion.identity,
                        0,
                        new object[]
                        {
                            false,
                            i,
                            PhotonNetwork.player.ID,
                            nameStr,
                            ids[i],
                            start_hex_land.m_ParentIndex,
                            start_hex_land.m_Index,
                            mainColor,
                            skinColor,
                            hairColor,
                            true,
                            skins[i],
                            FTK_customizeHelmet.ID.None,
                            FTK_customizeBackpack.ID.None,
                            FTK_customizeArmor.ID.None
                        }
                        );

                    photonObj.GetComponent<CharacterStats>().RPCAllSelf("StateDataDeserializeDone", null);
                    photonObj.GetComponent<CharacterOverworld>().RPCAllSelf("StateDataDeserializeDone", null);

                    // Save the player infos
                    GameFlowMC.Instance.m_PlayerInfos.Add(new GameFlowMC.FTKPlayerInfo(i, PhotonNetwork.player.ID));
                }
                CreatePlayerFinishedRPC();
            }
            else
            {
                uiQuickPlayerCreate ui = m_CreateUIs[0];
                GameFlowMC.Instance.m_PlayerInfos.Add(new GameFlowMC.FTKPlayerInfo(0, ui.m_PhotonID));

                Debug.LogFormat("Creating {0} {1}", m_CreatePlayerCount, ui.m_PhotonID);
                ui.CreatePlayer(m_CreatePlayerCount);
            }
        }
    }

    /// <summary>
    /// Tutorial path, with no character creation screen. It initializes the definition locally,
    /// syncs start values and generates the map. TutorialStartGame_CR then sends EnterFahrulRPC
    /// once the map is ready.
    /// </summary>
    public void TutorialStartGame()
    {
        FTK_realm.ID[] startRealm = null;
        if (m_ResumeGameInfo != null && m_ResumeGameInfo.m_PreferredStartRealms != null)
        {
            startRealm = m_ResumeGameInfo.m_PreferredStartRealms;
        }
        GameDefinition.Instance.Initialize(startRealm);

        m_UniqueClients.Clear();
        foreach (PhotonPlayer p in PhotonNetwork.playerList)
        {
            m_UniqueClients.Add(p.ID);
        }

        AudioManager.Instance.AudioEvent("Play_main_menu_fire_lp", null);
        AudioManager.Instance.AudioEvent("Mute_All_Exploration_Audio", null);

        // Like the seed in ShowCreateCharacter, this value is drawn from 0 up to int.MaxValue
        // minus one.
        RPCAllSelf("SyncStartGameValues", m_IsResuming, m_ActualMaxCharCount, GameFlow.Instance.m_GameDifficultyType, GameFlow.Instance.m_Rules, UnityEngine.Random.Range(0, int.MaxValue));

        StartCoroutine(TutorialStartGame_CR());

        StartCoroutine(CreateMap());
    }

    IEnumerator TutorialStartGame_CR()
    {
        // Wait until map is completed
        while (!GameFlowMC.Instance.m_IsMapReady)
        {
            yield return null;
        }

        // Sent as a new game with no autosave, and with turnless dungeons allowed.
        RPCAllSelf("EnterFahrulRPC", false, false, true);
    }


    /// <summary>
    /// Advances the character-creation chain by one. While slots remain, it registers the next
    /// player's info and creates that character. After the last one, it collects the border hex
    /// transforms and sends AllCowsCreated to each unique client.
    /// </summary>
    [PunRPC]
    public void CreatePlayerFinishedRPC()
    {
        m_CreatePlayerCount++;

        if (GameDefinition.Instance.m_GUID == GameDefManager.Instance.m_TutorialGUID)
        {
            AllCowsCreated(null, null, m_IsResuming);
        }
        else
        {
            if (m_CreatePlayerCount < m_CreateUIs.Count)
            {
                uiQuickPlayerCreate ui = m_CreateUIs[m_CreatePlayerCount];
                GameFlowMC.Instance.m_PlayerInfos.Add(new GameFlowMC.FTKPlayerInfo(m_CreatePlayerCount, ui.m_PhotonID));

                Debug.LogFormat("Creating {0} {1}", m_CreatePlayerCount, ui.m_PhotonID);
                ui.CreatePlayer(m_CreatePlayerCount);
            }
            else
            {
                // The data is sent once, when the count equals the number of create UIs exactly.
                if (m_CreatePlayerCount == m_CreateUIs.Count)
                {
                    Vector3[] borderPos = new Vector3[GameFlowMC.Instance.m_BorderHexInfos.Count];
                    float[] borderRot = new float[GameFlowMC.Instance.m_BorderHexInfos.Count];

                    int index = 0;
                    foreach (HexInfo info in GameFlowMC.Instance.m_BorderHexInfos)
                    {
                        borderPos[index] = info.transform.position;
                        borderRot[index] = info.transform.rotation.eulerAngles.y;

                        ++index;
                    }

                    int turnIndex = 0;
                    // The count is moved past the create-UI total before the broadcast.
                    m_CreatePlayerCount = m_UniqueClients.Count;

                    GameFlowMC.Instance.SyncMember(GameFlowMC.Instance.m_PlayerInfos);

                    // Remote clients get AllCowsCreated before the master's own call. turnIndex
                    // walks m_CreateUIs in turn order, pairing each client with the next UI's turn
                    // index.
                    for (int i = 0; i < m_UniqueClients.Count; ++i)
                    {
                        int playerID = m_UniqueClients[i];
                        if (playerID != PhotonNetwork.player.ID)
                        {
                            RPC_Client("AllCowsCreated", new FTKPlayerID(m_CreateUIs[turnIndex++].m_TurnIndex, playerID), borderPos, borderRot, m_IsResuming);
                        }
                    }

                    for (int i = 0; i < m_UniqueClients.Count; ++i)
                    {
                        int playerID = m_UniqueClients[i];
                        if (playerID == PhotonNetwork.player.ID)
                        {
                            RPC_Client("AllCowsCreated", new FTKPlayerID(m_CreateUIs[turnIndex++].m_TurnIndex, playerID), borderPos, borderRot, m_IsResuming);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The master, on a resume, finishes deserialization with EnterGame as callback. For a new game
    /// it picks the starting turn and enters directly. Clients spawn the border hexes they received
    /// and, for a new game, mark EnterGameSync ready.
    /// </summary>
    [PunRPC]
    public void AllCowsCreated(Vector3[] _borderPos, float[] _borderRot, bool _isResuming)
    {
        m_IsResuming = _isResuming;

        // Turn on for after everybody has joined
        FTKHub.Instance.m_GuiMain.gameObject.SetActive(true);

        if (IsMasterClient)
        {
            // The counter is reset before anyone can report ready, including the master a few
            // lines below.
            ClientsReadyReset(EnterGameSync);
            if (m_IsResuming)
            {
                m_GameSerialize.DeserializeFinal(EnterGame);
                m_IsResumingAutoSave = m_GameSerialize.m_GameStates.m_IsAutoSave;
            }
            else
            {
                GameFlow.Instance.m_StartTurnIndex = 0;
                // Integer Random.Range excludes its upper bound, so with 3 create UIs the start
                // index is 0, 1 or 2.
                if (GameDefinition.Instance.m_RandomStartPlayer)
                {
                    GameFlow.Instance.m_StartTurnIndex = UnityEngine.Random.Range(0, m_CreateUIs.Count);
                }
                GameFlow.Instance.SyncMember("m_StartTurnIndex");
                GameFlowMC.Instance.m_PlayerCurrentTurn = GameFlowMC.Instance.m_PlayerInfos[GameFlow.Instance.m_StartTurnIndex].m_FTKPlayerID;
                GameFlowMC.Instance.RPCAllSelf("SetPlayerCurrentTurn", GameFlowMC.Instance.m_PlayerInfos[GameFlow.Instance.m_StartTurnIndex].m_FTKPlayerID);
                EnterGame();
            }
            ClientReady(EnterGameSync);
        }
        else
        {
            // Null border data, as in the tutorial call, skips the client map setup.
            if (_borderPos != null && _borderRot != null)
            {
                HexGenerator.Instance.SpawnAllBorderHex(_borderPos, _borderRot);
                GameLogic.Instance.InitializePOIMapData();
                GameDefinition.Instance.ComputeMapInfo();
                if (!m_IsResuming)
                {
                    ClientReady(EnterGameSync);
                }
            }
        }
    }

    public void EnterGame()
    {
        StartCoroutine(EnterGameClientCR());
    }

    /// <summary>
    /// Waits until every unique client has reported EnterGameSync, then until every overworld
    /// character has a hex land. Only then does it tell all clients to enter the game.
    /// </summary>
    IEnumerator EnterGameClientCR()
    {
        while (m_ClientsReady[EnterGameSync] < m_UniqueClients.Count)
        {
            yield return null;
        }

        bool allDone = false;
        while (!allDone)
        {
            allDone = true;
            foreach (CharacterOverworld cow in FTKHub.Instance.m_CharacterOverworlds)
            {
                if (cow.m_HexLand == null)
                {
                    allDone = false;
                    break;
                }
            }
            yield return null;
        }

        RPCAllSelf("EnterGameRPC", null);
    }

    [PunRPC]
    public void EnterGameRPC()
    {
        FTKHub.Instance.EnterFahrul(m_IsResuming);
    }

    // The server find the best server for this player.
    void FindBestServer()
    {
        // Clears cached best region in preferences.
        ServerSettings.ResetBestRegionCodeInPreferences();

        Debug.Log("Checking for best server");

        // Uses m_GameVersion as the Photon app version, so only clients with the same string meet.
        PhotonNetwork.ConnectToBestCloudServer(m_GameVersion);
    }

    /// <summary>
    /// Drops any pending specific-region request, so the connection uses the preferred or best
    /// region.
    /// </summary>
    public void ConnectToDefaultServer()
    {
        m_ConnectToSpecifcServer = false;
        ConnectToServer();
    }

    /// <summary>
    /// Connecting starts by asking Steam for an auth ticket. The Photon connect happens in
    /// AuthTicketCallback.
    /// </summary>
    public void ConnectToServer()
    {
        try
        {
            // Get the authorization ticket from Steam.
            SteamHelper.Instance.RequestSteamAuthSessionTicketString(AuthTicketCallback);

        }
        catch (SteamHelper.SteamHelperException ex)
        {
            Debug.Log("[uiStartGame.ConnectToServer] Encountered SteamHelperException: " + ex.Message);

            // refresh Steam API authorization ticket failure
            if (ex.m_code == 100)
            {
                // Only this error code shows an authentication failure dialog. Other SteamHelper
                // errors are only logged.
                OnCustomAuthenticationFailed("STR_AUTH_FAIL_STEAM");
            }
        }
    }

    /// <summary>
    /// Sets up Photon custom authentication from the Steam ticket, then chooses the server. The
    /// options are best region, a specific region, or the saved preferred region with a fallback to
    /// best region when ConnectToRegion returns false.
    /// </summary>
    void AuthTicketCallback(SteamHelper.AuthSessionTicketStringResponse _authTicketResponse)
    {
        CustomAuthenticationType customAuthenticationType = CustomAuthenticationType.Custom;
        string platformName = "steam";

        PhotonNetwork.AuthValues = new AuthenticationValues();
        PhotonNetwork.AuthValues.AuthType = customAuthenticationType;
        PhotonNetwork.AuthValues.AddAuthParameter("authticket", _authTicketResponse.m_ticket);
        PhotonNetwork.AuthValues.AddAuthParameter("platform", platformName);

        // A preferred region of cn forces the best-server search.
        if (PhotonHandler.BestRegionCodeInPreferences == CloudRegionCode.cn)
        {
            m_FindBestServer = true;
        }

        if (m_FindBestServer)
        {
            FindBestServer();
        }
        else if (m_ConnectToSpecifcServer)
        {
            PhotonNetwork.ConnectToRegion(m_SpecificServer, m_GameVersion);
        }
        else
        {
            if (PhotonNetwork.ConnectToRegion(PhotonHandler.BestRegionCodeInPreferences, m_GameVersion) == false)
            {
                FindBestServer();
            }
        }

        // Both one-shot flags are cleared here, so the next connection falls back to the preferred
        // region unless one of them is set again.
        m_FindBestServer = false;
        m_ConnectToSpecifcServer = false;

        m_ConnectingToServerText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the connecting text and shows the failure message. Confirming the dialog returns to
    /// the main menu through CharacterBackToMain.
    /// </summary>
    public override void OnCustomAuthenticationFailed(string _message)
    {
        Debug.Log("[uiStartGame.OnCustomAuthenticationFailed] Authentcation failure: " + _message);

        m_ConnectingToServerText.gameObject.SetActive(false);

        var title = FTKHub.Localized<Google2u.TextMenu>("STR_FAIL_TO_AUTH");
        var desc = FTKHub.Localized<Google2u.TextMenu>(_message);

        var okay = FTKHub.Localized<Google2u.TextMenu>("STR_buttonOK");

        uiSystemDialog.Instance.Show(
            "Failed to Authenticate",
            string.Empty,
            desc,
            okay,
            new ContinueFSM(CharacterBackToMain),
            null
            );
    }

    /// <summary>
    /// Only logs the key and value pairs returned by custom authentication.
    /// </summary>
    public override void OnCustomAuthenticationResponse(Dictionary<string, object> _data)
    {
        string responseStr = string.Empty;

        foreach (var key in _data.Keys)
        {
            responseStr += key + ": " + _data[key] + ", ";
        }

        Debug.Log("[uiStartGame.OnCustomAuthenticationResponse] " + responseStr);
    }

    /// <summary>
    /// Inserts the UI before the first entry with a higher turn index, keeping the list sorted.
    /// Equal turn indices go after existing ones. The one-character warning shows only while
    /// exactly one UI is registered.
    /// </summary>
    public void RegisterUI(uiQuickPlayerCreate _ui)
    {
        bool bIsAdded = false;
        for (int i = 0; i < m_CreateUIs.Count; ++i)
        {
            if (_ui.m_TurnIndex < m_CreateUIs[i].m_TurnIndex)
            {
                m_CreateUIs.Insert(i, _ui);
                bIsAdded = true;
                break;
            }
        }
        if (bIsAdded == false)
        {
            m_CreateUIs.Add(_ui);
        }

        m_CreateCharacterRoot.m_OneCharacterWarning.gameObject.SetActive(m_CreateUIs.Count == 1);
    }

    void SwapCreateUI(int _i, int _j)
    {
        RPCAllSelf("SwapCreateUIRPC", _i, _j);
    }

    /// <summary>
    /// Ignores indices outside the list. Otherwise it moves each UI onto the other's target slot
    /// and exchanges their serialized character data, while the order of m_CreateUIs stays
    /// unchanged.
    /// </summary>
    [PunRPC]
    public void SwapCreateUIRPC(int _i, int _j)
    {
        if (_i < 0 || _i >= m_CreateUIs.Count || _j < 0 || _j >= m_CreateUIs.Count)
        {
            return;
        }

        // Fix visual
        m_CreateUIs[_i].transform.SetParent(m_CreateCharacterRoot.m_CreateUITargets[_j], false);
        m_CreateUIs[_i].transform.localPosition = Vector3.zero;

        m_CreateUIs[_j].transform.SetParent(m_CreateCharacterRoot.m_CreateUITargets[_i], false);
        m_CreateUIs[_j].transform.localPosition = Vector3.zero;

        // Swap the serialized data
        var tmp = m_CreateUIs[_i].m_SerializedData;
        m_CreateUIs[_i].m_SerializedData = m_CreateUIs[_j].m_SerializedData;
        m_CreateUIs[_j].m_SerializedData = tmp;
    }

    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    { 
        base.OnPhotonJoinRoomFailed(codeAndMsg);
        
        Debug.Log("OnPhotonJoinRoomFailed");

        // The error code and message objects are joined with spaces into one string for display.
        string finalErrorMessage = string.Empty;
        foreach (var cam in codeAndMsg)
        {
            finalErrorMessage += cam.ToString() + " ";
        }

        // Which feedback appears depends on the screen in use. Config and resume browser show the
        // text and unlock input, the lobby shows a game-full dialog, and any other screen returns
        // to the main menu.
        if (uiScreen.gCurrent == m_GameConfig)
        {
            m_GameConfig.m_ErrorText.text = finalErrorMessage;
            m_GameConfig.m_CanvasGroup.interactable = true;
        }
        else if (uiScreen.gCurrent == m_ResumeBrowser)
        {
            m_ResumeBrowser.m_ErrorText.text = finalErrorMessage;
            m_ResumeBrowser.m_CanvasGroup.interactable = true;
        }
        else if (uiScreen.gCurrent == m_Lobby)
        {
            // Keep the lobby open, and show room full message
            var room_full = FTKHub.Localized<Google2u.TextMenu>("STR_errorGameFull");
            var lobby_full = FTKHub.Localized<Google2u.TextMenu>("STR_errorLobbyFull");

            uiSystemDialog.Instance.Show(
                room_full,
                lobby_full,
                null,
                FTKHub.Localized<Google2u.TextMenu>("STR_buttonOK"),
                new ContinueFSM(delegate ()
                {
                    m_Lobby.m_CanvasGroup.interactable = true;
                    if( m_Lobby.m_RoomSelected != null)
                    {
                        m_Lobby.m_RoomSelected.m_UI.SetSelected(true);
                    }
                }),
                null);
        }
        else
        {
            CharacterBackToMain();
        }
    }

    // Called when failed to create room.
    public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        // Unlike a failed join, a failed room creation on any other screen gets no feedback.
        base.OnPhotonCreateRoomFailed(codeAndMsg);
        
        Debug.Log("OnPhotonCreateRoomFailed");

        string finalErrorMessage = string.Empty;
        foreach (var cam in codeAndMsg)
        {
            finalErrorMessage += cam.ToString() + " ";
        }

        if (uiScreen.gCurrent == m_GameConfig)
        {
            m_GameConfig.m_ErrorText.text = finalErrorMessage;
            m_GameConfig.m_CanvasGroup.interactable = true;
        }
        else if (uiScreen.gCurrent == m_ResumeBrowser)
        {
            m_ResumeBrowser.m_ErrorText.text = finalErrorMessage;
            m_ResumeBrowser.m_CanvasGroup.interactable = true;
        }
    }

    // Called after leaving a room
    public override void OnLeftRoom()
    {
        base.OnLeftRoom();

        Debug.Log("OnLeftRoom");

        m_ThisIsClient = false;
    }

    // Called when entering the lobby on the Master Server
    public override void OnJoinedLobby()
    {
        base.OnJoinedLobby();

        // Forwards the Photon callback to the FSM, which calls _OnJoinedLobby.
        m_FSM.SendEvent("PHOTON / JOINED LOBBY");

        m_ConnectingToServerText.gameObject.SetActive(false);
    }

    // Called when entering a room (by creating or joining it)
    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();

        m_FSM.SendEvent("PHOTON / JOINED ROOM");
    }

    /// <summary>
    /// A disconnect while the FSM is in the ChangingRegion state reconnects at once. Other
    /// disconnects are left to OnConnectionFail.
    /// </summary>
    public override void OnDisconnectedFromPhoton()
    {
        base.OnDisconnectedFromPhoton();

        if (m_FSM.ActiveStateName == "ChangingRegion")
        {
            ConnectToDefaultServer();
        }
    }

    /// <summary>
    /// Decides what joining the lobby leads to. Direct joins enter the named room, and browsing
    /// shows the lobby. Hosting multiplayer creates a game, and solo or local co-op create a
    /// private online room.
    /// </summary>
    public void _OnJoinedLobby()
    {
        if (m_JoiningOnlineGame)
        {
            if (m_JoiningDirect)
            {
                GameLogic.Instance.m_GameMode = GameLogic.GameMode.Multiplayer;
                PhotonNetwork.JoinRoom(gJoinDirectRoomName);
            }
            else
            {
                m_FSM.SendEvent("ShowLobby");
            }
        }
        else
        {
            if (GameLogic.Instance.m_GameMode == GameLogic.GameMode.Multiplayer)
            {
                m_GameConfig.CreateGame(false);
            }
            else
            {
                m_PotentialPlayers.Clear();

                if (GameLogic.Instance.IsSinglePlayer())
                {
                    // Integer Random.Range excludes its upper bound, so room names end in 1000 to
                    // 9998.
                    GameLogic.Instance.CreateOnlineRoom("SinglePlayer" + UnityEngine.Random.Range(1000, 9999), false);
                }
                else if (GameLogic.Instance.IsLocalMultiplayer())
                {
                    GameLogic.Instance.CreateOnlineRoom("LocalMPlayer" + UnityEngine.Random.Range(1000, 9999), false);
                }
            }
        }
    }

    /// <summary>
    /// Filled by the DaltaRiaApi warning callback. WaitingForWebMessage treats any non-empty value
    /// as received.
    /// </summary>
    string m_WebMessage = string.Empty;

    void WebMessage(string _s)
    {
        m_WebMessage = _s;
    }

    /// <summary>
    /// Waits up to m_WebMessageTimeout seconds for a server warning for the preferred region. The
    /// lobby is shown whether or not one arrives.
    /// </summary>
    IEnumerator WaitingForWebMessage()
    {
        m_WebMessage = string.Empty;

        DaltaRiaApi api = new DaltaRiaApi();
        api.GetServerWarningMessage(PhotonHandler.BestRegionCodeInPreferences, WebMessage);

        float timer = m_WebMessageTimeout;
        while ((timer -= Time.deltaTime) > 0 && string.IsNullOrEmpty(m_WebMessage))
        {
            yield return null;
        }

        m_FSM.SendEvent("ShowLobby");
    }

    public void _OnCreatedRoom()
    {
    }

    /// <summary>
    /// Multiplayer hosts add themselves to the roster and broadcast it. Clients remember the host's
    /// ID and build an empty board. Both then go to the waiting room. Other modes add only the
    /// master to the roster and continue, or start the tutorial.
    /// </summary>
    public void _OnJoinedRoom()
    {
        if (GameLogic.Instance.m_GameMode == GameLogic.GameMode.Multiplayer)
        {
            m_RoomID = PhotonNetwork.room.Name;

            // 1 if you are host
            if (IsMasterClient)
            {
                m_ThisIsClient = false;
                PotentialPlayers host = new PotentialPlayers();
                host.m_PhotonPlayerID = PhotonNetwork.player.ID;
                host.m_PlayerName = GameStart.Instance.GetUserName();
                host.m_Include = true;
                m_PotentialPlayers.Add(host);
                RefreshPlayerList();
            }
            else
            {
                m_ThisIsClient = true;

                foreach (var info in PhotonNetwork.playerList)
                {
                    if (info.IsMasterClient)
                    {
                        m_MasterClientID = info.ID;
                        break;
                    }
                }

                // Spin up a dummy game board
                GameStart.Instance.CreateGameBoardNoMap();
            }

            m_FSM.SendEvent("ShowWaitingRoom");
        }
        else
        {
            if (IsMasterClient)
            {
                // 1 player only
                PotentialPlayers host = new PotentialPlayers();
                host.m_PhotonPlayerID = PhotonNetwork.player.ID;
                host.m_Include = true;
                m_PotentialPlayers.Add(host);
            }

            // A game definition named after the tutorial GUID string starts the tutorial path.
            if (GameDefinition.Instance.Name == GameDefManager.Instance.m_TutorialGUID.ToString())
            {
                m_FSM.SendEvent("Tutorial");
            }
            else
            {
                m_FSM.SendEvent("Continue");
            }
        }
    }

    // Called when a remote player entered the room. This PhotonPlayer is already added to the playerlist at this time.
    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        // New players join the roster included only while free slots remain. With a party of 3 and
        // two included, a third joiner is included and a fourth is not.
        base.OnPhotonPlayerConnected(newPlayer);

        int includedCount = 0;
        foreach (var ps in m_PotentialPlayers)
        {
            if (ps.m_Include)
            {
                includedCount++;
            }
        }

        PotentialPlayers potential = new PotentialPlayers();
        potential.m_PhotonPlayerID = newPlayer.ID;
        potential.m_PlayerName = newPlayer.NickName;
        potential.m_Include = includedCount < m_ActualMaxCharCount;
        m_PotentialPlayers.Add(potential);
        RefreshPlayerList();

        Debug.Log("Player Connect");

        DiscordController.Instance.UpdateInvite();
    }

    /// <summary>
    /// Flattens the roster into parallel arrays so it can be passed as RPC arguments, then has
    /// every client redraw its waiting room.
    /// </summary>
    [PunRPC]
    public void RefreshPlayerList()
    {
        int[] photonIDs = new int[m_PotentialPlayers.Count];
        string[] playerNames = new string[m_PotentialPlayers.Count];
        bool[] included = new bool[m_PotentialPlayers.Count];

        int index = 0;
        foreach (var ps in m_PotentialPlayers)
        {
            photonIDs[index] = ps.m_PhotonPlayerID;
            included[index] = ps.m_Include;
            playerNames[index++] = ps.m_PlayerName;
        }

        Instance.RPCAllSelf("RefreshPlayerListRPC", photonIDs, playerNames, included);
    }

    // Called when another player left the room.
    // Note: The local client removes remote PhotonPlayers from the playerList of the room.
    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Debug.Log("OnPhotonPlayerDisconnected");

        base.OnPhotonPlayerDisconnected(otherPlayer);

        // Before the game starts, the host treats an unlisted leaver as a player it kicked and
        // counts it toward the removal wait. A listed leaver is dropped from the waiting room, or
        // ends setup on other screens. Clients only react to the host leaving.
        if (!m_GameStarted)
        {
            if (m_ThisIsClient == false)
            {
                bool bIsListed = false;
                for (int i = 0; i < m_PotentialPlayers.Count; ++i)
                {
                    if (m_PotentialPlayers[i].m_PhotonPlayerID == otherPlayer.ID)
                    {
                        bIsListed = true;
                        break;
                    }
                }

                if (!bIsListed)
                {
                    m_WaitRemovalConfirmCount--;
                    if (m_WaitRemovalConfirmCount == 0)
                    {
                        Instance.m_FSM.SendEvent("Continue");
                    }
                }
                else if (uiScreen.gCurrent == m_WaitRoom)
                {
                    int i = 0;
                    for (i = 0; i < m_PotentialPlayers.Count; ++i)
                    {
                        if (m_PotentialPlayers[i].m_PhotonPlayerID == otherPlayer.ID)
                        {
                            break;
                        }
                    }

                    // The index equals the roster size when the player was not found, so nothing
                    // is removed in that case.
                    if (i < m_PotentialPlayers.Count)
                    {
                        m_PotentialPlayers.RemoveAt(i);
                    }
                    RefreshPlayerList();
                }
                else
                {
                    // Clients are Private so no one else should be here
                    ShowPlayerDisconnectDialog(otherPlayer.NickName);
                }
            }
            else
            {
                // See if the host left..
                if (m_MasterClientID == otherPlayer.ID)
                {
                    ShowPlayerDisconnectDialog(otherPlayer.NickName);
                }
            }
        }
        else
        {
            // The session is ruined, so just return to main menu.
            ShowPlayerDisconnectDialog(otherPlayer.NickName);
        }
    }

    /// <summary>
    /// The localized title has a placeholder filled with the player's name. Confirming returns to
    /// the main menu.
    /// </summary>
    void ShowPlayerDisconnectDialog(string _playerName)
    {
        string title = FTKHub.Localized<Google2u.TextMisc>("STR_player_left");
        title = string.Format(title, _playerName);
        uiSystemDialog.Instance.Show(
            title,
            title,
            string.Empty,
            FTKHub.Localized<Google2u.TextMenu>("STR_buttonOK"),
            new ContinueFSM(CharacterBackToMain),
            null);
    }

    /// <summary>
    /// Clears readiness, records the generation start time and builds the board. It then yields
    /// until m_IsMapReady is set by map generation.
    /// </summary>
    public IEnumerator CreateMap()
    {
        GameFlowMC.Instance.m_IsMapReady = false;
        GameFlowMC.Instance.m_MapGenerationStartTime = Time.realtimeSinceStartup;

        GameStart.Instance.CreateGameBoard();

        while (!GameFlowMC.Instance.m_IsMapReady)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Both modes build an empty board first. Only LoadGame continues, loading the file and passing
    /// the result to the callback.
    /// </summary>
    public void LoadGame(OnLoadGameFinishedDelegate _callOnFinished)
    {
        if (m_StartMode == StartMode.LoadMap)
        {
            GameStart.Instance.CreateGameBoardNoMap();

            Debug.LogError("Not supported");
        }
        else if (m_StartMode == StartMode.LoadGame)
        {
            GameStart.Instance.CreateGameBoardNoMap();

            Debug.Log("Resuming game " + m_LoadFileName);

            GameSerialize.Load(m_LoadFileName, _callOnFinished);
        }
    }

    /// <summary>
    /// True when any Rewired player released a button this frame. Update uses it to switch off the
    /// attractor.
    /// </summary>
    bool AnyControllerInput()
    {
        foreach (Player p in ReInput.players.Players)
        {
            if (p.GetAnyButtonUp())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Joins the room named by the static invite fields. It switches to that room's region when it
    /// differs from the preferred region, clears the old party state and connects.
    /// </summary>
    void JoinGameDirect()
    {
        m_FSM.enabled = true;

        if (gJoinDirectRegion != PhotonHandler.BestRegionCodeInPreferences)
        {
            Instance.m_ConnectToSpecifcServer = true;
            Instance.m_SpecificServer = gJoinDirectRegion;
        }

        Instance.m_JoiningOnlineGame = true;
        Instance.m_JoiningDirect = true;

        m_CreateUIs.Clear();
        m_PotentialPlayers.Clear();
        m_UniqueClients.Clear();

        Transform title_set = SelectScreenCamera.Instance.m_TitleSet;
        Diorama titleDio = title_set.GetComponent<Diorama>();
        SetTitleTOD(titleDio.m_PreviewTimeOfDay);

        Instance.ConnectToServer();
    }

    // Update is called once per frame
    void Update()
    {
        // The first frame only chooses how the scene starts, then returns. The regular checks
        // below begin on the next frame.
        if (m_FirstFrame)
        {
            m_FirstFrame = false;

            if (gIsFirstTime)
            {
                gIsFirstTime = false;

                if (gRestartJoinGame)
                {
                    gRestartJoinGame = false;
                    JoinGameDirect();
                }
                else
                {
                    // Hack for now because keyboard will be null
                    FTKInput.Instance.SetFocus(m_PrepareToDie, null, false, null, false);
                }
            }
            else
            {
                // On a later scene load, a pending invite wins over a resume, and a resume wins
                // over a new game.
                if (gRestartJoinGame)
                {
                    gRestartJoinGame = false;
                    JoinGameDirect();
                }
                else if (m_IsResuming)
                {
                    m_FSM.enabled = true;
                    m_FSM.SendEvent("ResumeLoadScene");
                }
                else
                { 
                    m_FSM.enabled = true;
                    m_FSM.SendEvent("NewGameLoadScene");
                }
            }
            return;
        }

        // While the waiting room is open, the master rebroadcasts the roster each time the refresh
        // timer expires.
        if (IsMasterClient && m_WaitRoom.gameObject.activeInHierarchy)
        {
            if (m_RefreshListTimer.Update())
            {
                RefreshPlayerList();
                m_RefreshListTimer.StartCountdown();
            }
        }

        if (!m_GameStarted)
        {
            bool do_attract = GameCheat.Instance.AttractorTimer();
            if (do_attract)
            {
                GameCheat.Instance.AttractorOn(m_AttractorVideoScreen.gameObject);
            }

            // Turn attractor off with any key up
            if(Input.GetAxis("Mouse X") < 0
                || Input.GetAxis("Mouse X") > 0
                || AnyControllerInput())
            {
                GameCheat.Instance.AttractorOff(m_AttractorVideoScreen.gameObject);
            }

            // Slot claiming and the ready check wait until the map is ready. Claiming pauses while
            // a system dialog is open, and only a non-solo master checks readiness.
            if (m_MapReady)
            {
                if (!uiSystemDialog.Instance.gameObject.activeSelf)
                {
                    UpdateClaimController();
                }

                if (IsMasterClient && GameLogic.Instance.IsSinglePlayer() == false)
                {
                    UpdateCheckReady();
                }
            }
        }
    }

    // Monitor focus change for logic on lower update rate
    [NonSerialized]
    public bool m_HasFocus = true;
    /// <summary>
    /// Stores whether the application has focus.
    /// </summary>
    public void OnApplicationFocus(bool _f)
    {
        m_HasFocus = _f;
    }

    /// <summary>
    /// Lets this machine claim the next free slot while it holds fewer than its share and a slot is
    /// free. Space claims with the mouse, and a SelectSlot press claims with the controller that
    /// pressed it.
    /// </summary>
    void UpdateClaimController()
    {
        if (GetNumLocalPlayer() < GetMaxLocalSlot() && GetNextUnclaimSlot() < m_ActualMaxCharCount)
        {
            // Space is ignored while a chat box or input field has focus, so typing a space does
            // not claim a slot.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // make sure there is no active chat box
                if (uiChatBox.Instance == null || !uiChatBox.Instance.IsTextInputInFocus())
                {
                    //If the eventsystem selectable is a FTKInputFieldSelectable then don't do it
                    if(!(FTKInput.GetSelectable() is FTKInputFieldSelectable))
                    {
                        Instance.TryClaimNextSlot(Instance.GetNextUnclaimSlot(), PhotonNetwork.player.ID, AssignDevice.Type.Mouse, 0);
                    }
                }
            }
            else
            {
                // Check inputs
                foreach (Player p in ReInput.players.AllPlayers)
                {
                    if (p.GetButtonDown("SelectSlot"))
                    {
                        // Uses the last joystick of that player with a button held down. ID 0 is
                        // sent when none is found.
                        int controllerID = 0;
                        foreach (var rcj in p.controllers.Joysticks)
                        {
                            if (rcj.GetAnyButton())
                            {
                                controllerID = rcj.id;
                            }
                        }

                        Instance.TryClaimNextSlot(GetNextUnclaimSlot(), PhotonNetwork.player.ID, AssignDevice.Type.Controller, controllerID);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Run by a non-solo master. A full party that is all ready starts at once. When every created
    /// slot is ready and the ready slots cover every roster player, a prompt appears and Return or
    /// any slot's Ok button starts the game.
    /// </summary>
    void UpdateCheckReady()
    {
        int numReady = 0;
        List<int> uniquePhotonIDs = new List<int>();

        // We are using layout group to move buttons around, so we need 
        // to refresh the layout to make sure everything updates without lag.
        LayoutRebuilder.ForceRebuildLayoutImmediate(m_CreateCharacterRoot.m_CoopButtons.GetComponent<RectTransform>());

        // Count the number of ready players or clients controlling ready players
        foreach (var uiInfo in m_CreateUIs)
        {
            if (uiInfo.m_IsReady)
            {
                numReady++;
                if (uniquePhotonIDs.Contains(uiInfo.m_PhotonID) == false)
                    uniquePhotonIDs.Add(uiInfo.m_PhotonID);
            }
        }
        
        bool allReady = false;

        // If there are as many ready as the party max then automatically start
        if (numReady == m_ActualMaxCharCount)
        {
            allReady = true;
        }
        // If there are enough unique clients trigger manually hitting start button
        else if (numReady == m_CreateUIs.Count && uniquePhotonIDs.Count == m_PotentialPlayers.Count)
        {
            // With a party of 4 and two clients that each readied one slot, there are 2 ready
            // slots out of 2 UIs and 2 owners for 2 roster players, so the prompt shows.
            m_CreateCharacterRoot.m_PressSpacePrompt.SetActive(true);
            if (Input.GetKeyDown(KeyCode.Return))
            {
                allReady = true;
            }
            else
            {
                foreach (var uiInfo in m_CreateUIs)
                {
                    if (uiInfo.m_RewiredPlayer.GetButtonDown("Ok"))
                    {
                        allReady = true;
                        break;
                    }
                }
            }
        }
        else 
        {
            m_CreateCharacterRoot.m_PressSpacePrompt.SetActive(false);
        }

        if (allReady)
        {
            EnterFahrul();
        }
    }

    /// <summary>
    /// Every path back to the main menu goes through GameLogic.RestartGame.
    /// </summary>
    public void CharacterBackToMain()
    {
        GameLogic.Instance.RestartGame();
    }

    /// <summary>
    /// Parenting with worldPositionStays false, followed by the reset position and scale, places
    /// the chat box exactly on its target.
    /// </summary>
    public void CreateChatBox()
    {
        uiChatBox chatbox = Instantiate(Instance.m_ChatBoxPrefab);
        chatbox.transform.SetParent(Instance.m_ChatBoxTarget, false);
        chatbox.transform.localPosition = Vector3.zero;
        chatbox.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Logs a machine's CPU and GPU details, labelled host or client.
    /// </summary>
    [PunRPC]
    public void ShowInfoText(bool _isMasterClient, string _processType, int _processorFreq, int _processorCount, string _gpuName)
    {
        string iText = _isMasterClient ? "Host" : "Client";
        Debug.LogFormat("{0} spec\n {1} {2} MHz\n CPU count {3}\n GPU {4}",
            iText,
            _processType,
            _processorFreq,
            _processorCount,
            _gpuName);
    }

    /// <summary>
    /// Passes the roster arrays to the waiting room. RefreshPlayerList sends them.
    /// </summary>
    [PunRPC]
    public void RefreshPlayerListRPC(int[] _photonIDs, string[] _playerNames, bool[] _included)
    {
        m_WaitRoom.RefreshPlayerList(_photonIDs, _playerNames, _included);
    }

    /// <summary>
    /// Removes every roster player not marked included and closes their connection. It sets the
    /// count of disconnects to wait for and returns it, so a result of 0 means no confirmation will
    /// arrive.
    /// </summary>
    public int TrimPotentialPlayers()
    {
        Debug.Log("TrimPotentialPlayers");

        m_WaitRemovalConfirmCount = 0;

        List<PotentialPlayers> outsiders = new List<PotentialPlayers>();

        foreach (var ps in Instance.m_PotentialPlayers)
        {
            if (!ps.m_Include)
            {
                outsiders.Add(ps);
            }
        }

        foreach (var outsider in outsiders)
        {
            Instance.m_PotentialPlayers.Remove(outsider);

            // A new PhotonPlayer with only the ID is built, because CloseConnection takes a player
            // object.
            PhotonPlayer player = new PhotonPlayer(false, outsider.m_PhotonPlayerID, string.Empty);
            PhotonNetwork.CloseConnection(player);
        }

        m_WaitRemovalConfirmCount = outsiders.Count;
        return outsiders.Count;
    }

    // PUN OBSERVER CALLBACK
    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        base.OnFailedToConnectToPhoton(cause);

        // Stored for AbortConnectToServer. The dialog offers a retry on the best server (Yes) or
        // an abort (No).
        m_DisconnectCause = cause;

        m_ConnectingToServerText.gameObject.SetActive(false);

        Debug.Log("OnFailedToConnectToPhoton: " + cause);

        var title = FTKHub.Localized<Google2u.TextMenu>("STR_FAIL_TO_CONNECT");
        var message = FTKHub.Localized<Google2u.TextMenu>("STR_NETWORK_ERROR_CODE");
        var help = FTKHub.Localized<Google2u.TextMenu>("STR_TRY_CONNECT_BEST_SERVER");
        
        uiSystemDialog.Instance.Show(
            title,
            message + ": \"" + cause + "\"",
            help,
            FTKHub.Localized<Google2u.TextMenu>("STR_buttonYes"),
            FTKHub.Localized<Google2u.TextMenu>("STR_buttonNo"),
            new ContinueFSM(RetryConnectBestServer),
            new ContinueFSM(AbortConnectToServer),
            true);
    }

    void RetryConnectBestServer()
    {
        FindBestServer();
    }

    /// <summary>
    /// After a declined retry, config and resume browser show the disconnect cause and unlock
    /// input. Any other screen returns to the main menu.
    /// </summary>
    void AbortConnectToServer()
    {
        if (uiScreen.gCurrent == m_GameConfig)
        {
            m_GameConfig.m_ErrorText.text = m_DisconnectCause.ToString();
            m_GameConfig.m_CanvasGroup.interactable = true;
        }
        else if (uiScreen.gCurrent == m_ResumeBrowser)
        {
            m_ResumeBrowser.m_ErrorText.text = m_DisconnectCause.ToString();
            m_ResumeBrowser.m_CanvasGroup.interactable = true;
        }
        else
        {
            CharacterBackToMain();
        }
    }

    // When the connection fails, this provides the reason for the fail to the UI
    public override void OnConnectionFail(DisconnectCause cause)
    {
        base.OnConnectionFail(cause);

        Debug.Log("OnConnectionFail: " + cause);
        m_DisconnectCause = cause;
        // Acts only while this component is enabled. In the waiting room, lobby, character
        // creation or stats sync, it offers only a return to the menu. On game config or with no
        // screen, it offers a retry on the best server. Other screens show nothing.
        if (enabled)
        {
            if (uiScreen.gCurrent == m_WaitRoom || 
                uiScreen.gCurrent == m_Lobby ||
                m_CreateCharacterRoot.gameObject.activeSelf == true ||
                m_FSM.ActiveStateName == "Sync Stats")
            {
                // Good chance that game server closed
                var title = FTKHub.Localized<Google2u.TextMenu>("STR_YOU_HAVE_DISCONNECTED");
                var message = FTKHub.Localized<Google2u.TextMenu>("STR_NETWORK_ERROR_CODE");
                var help = FTKHub.Localized<Google2u.TextMenu>("STR_YOU_HAVE_DISCONNECTED");

                uiSystemDialog.Instance.Show(
                    title,
                    message + ": \"" + cause + "\"",
                    help,
                    FTKHub.Localized<Google2u.TextMenu>("STR_buttonOK"),
                    new ContinueFSM(CharacterBackToMain),
                    null);
            }
            else if (uiScreen.gCurrent == m_GameConfig || uiScreen.gCurrent == null)
            {
                var title = FTKHub.Localized<Google2u.TextMenu>("STR_FAIL_TO_CONNECT");
                var message = FTKHub.Localized<Google2u.TextMenu>("STR_NETWORK_ERROR_CODE");
                var help = FTKHub.Localized<Google2u.TextMenu>("STR_TRY_CONNECT_BEST_SERVER");
                
                uiSystemDialog.Instance.Show(
                    title,
                    message + ": \"" + cause + "\"",
                    help,
                    FTKHub.Localized<Google2u.TextMenu>("STR_buttonYes"),
                    FTKHub.Localized<Google2u.TextMenu>("STR_buttonNo"),
                    new ContinueFSM(RetryConnectBestServer),
                    new ContinueFSM(AbortConnectToServer),
                    true);
            }
        }
    }

    /// <summary>
    /// Stores the group report ID so the client's report is filed under the same group as the
    /// requester's.
    /// </summary>
    [PunRPC]
    public void RequestClientBugReport(string pGroupReportId)
    {
        m_BugReportGroupReportId = pGroupReportId;
        SerializeGO.Instance.ShowBugForm(RequestClientBugReport_callback);
    }

    /// <summary>
    /// Fills the dialog for an automated secondary report and clears the stored ID, so it serves
    /// only one report.
    /// </summary>
    private void RequestClientBugReport_callback()
    {
        uiSystemDialog.Instance.m_Description.text = FTKHub.Localized<Google2u.TextMenu>("STR_automatedBugDescription");
        uiSystemDialog.Instance.m_RequestClientBugReport = false;

        uiSystemDialog.Instance.m_BugReport.m_GroupReportId = m_BugReportGroupReportId;
        m_BugReportGroupReportId = null;
        uiSystemDialog.Instance.m_BugReport.m_IsSecondaryGroupReport = true;
    }

    private Callback<GameLobbyJoinRequested_t> Callback_lobbyJoinRequested;

    private Callback<LobbyEnter_t> Call_LobbyEnter;

    /// <summary>
    /// Registers the Steam lobby callbacks. Unless a direct join is already pending, it joins a
    /// lobby given as "+connect_lobby &lt;id&gt;" on the command line, using only the first
    /// occurrence.
    /// </summary>
    void Start()
    {
        Callback_lobbyJoinRequested = Callback<GameLobbyJoinRequested_t>.Create(GameLobbyJoinRequested);
        Call_LobbyEnter = Callback<LobbyEnter_t>.Create(OnLobbyEnter);

        if (!gRestartJoinGame)
        {
            string[] args = System.Environment.GetCommandLineArgs();
            for (int i = 0; i < args.Length; ++i)
            {
                if (args[i] == "+connect_lobby")
                {
                    if (i + 1 < args.Length)
                    {
                        ulong ul = ulong.Parse(args[i + 1]);
                        SteamMatchmaking.JoinLobby(new CSteamID(ul));
                    }
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Steam invites are followed only before the game has started.
    /// </summary>
    void GameLobbyJoinRequested(GameLobbyJoinRequested_t pCallback)
    {
        if (!Instance.m_GameStarted)
        {
            SteamMatchmaking.JoinLobby(pCallback.m_steamIDLobby);
        }
    }
    
    /// <summary>
    /// Hosts ignore lobby entry. Clients decode the lobby's "joininfo" into room, region and
    /// version, and accept it only when the version matches this build's full version. They then
    /// store the target in the statics and restart, so the next scene joins directly.
    /// </summary>
    void OnLobbyEnter(LobbyEnter_t param)
    {
        if (IsMasterClient)
        {
            return;
        }

        string joining_secret = SteamMatchmaking.GetLobbyData(new CSteamID(param.m_ulSteamIDLobby), "joininfo");
        string RoomName;
        CloudRegionCode RoomRegion;
        string RoomVersion;
        bool joinsuccess = FTKUtil.DecodeJoinSecret(joining_secret, out RoomName, out RoomRegion, out RoomVersion);

        if (joinsuccess && RoomVersion == FTKVersion.Instance.GetVersionFull())
        {
            FTKGameStats.Inst.SendCustomStats("SteamInviteSuccess", new Dictionary<string, object>() { { "region", RoomRegion.ToString() } });

            gRestartJoinGame = true;
            gJoinDirectRoomName = RoomName;
            gJoinDirectRegion = RoomRegion;

            GameLogic.Instance.RestartGame();
        }
    }

    /// <summary>
    /// Sends the claim as an RPC. ClaimSlotRPC re-checks the slot on the receiver.
    /// </summary>
    public void TryClaimNextSlot(int _slot, int _photonID, AssignDevice.Type _type, int _devID)
    {
        RPC("ClaimSlotRPC", _slot, _photonID, _type, _devID);
    }

    /// <summary>
    /// Accepts a claim only if the slot is still the next free one, so a second claim for the same
    /// slot is dropped. A new game creates the slot's UI with a default or roster name, while a
    /// resume reuses the saved UI. Everyone then refreshes slot selection.
    /// </summary>
    [PunRPC]
    public void ClaimSlotRPC(int _slot, int _photonID, AssignDevice.Type _type, int _devID)
    {
        if (GetNextUnclaimSlot() == _slot)
        {
            uiQuickPlayerCreate ui = null;
            if (!m_IsResuming)
            {
                // Find the name from m_PotentialPlayers
                string name = string.Empty;
                // Solo and local co-op use generated character names. Online players use their
                // roster name, which stays empty if the ID is not listed.
                if (GameLogic.Instance.IsLocalMultiplayer() || GameLogic.Instance.IsSinglePlayer())
                {
                    name = uiQuickPlayerCreate.GetCharacterName(_slot);
                }
                else
                {
                    foreach (var ps in m_PotentialPlayers)
                    {
                        if (ps.m_PhotonPlayerID == _photonID)
                        {
                            name = ps.m_PlayerName;
                            break;
                        }
                    }
                }
                ui = m_CreateCharacterRoot.CreateUI(_slot, name, null);
            }
            else
            {
                ui = m_CreateUIs[_slot];
            }
            ui.AssignPhotonID(_photonID, _type, _devID);

            RPCAllSelf("UpdateClaimButtonRPC", null);
        }
    }

    [PunRPC]
    public void UpdateClaimButtonRPC()
    {
        m_CreateCharacterRoot.ShowSelectSlot();
    }

    /// <summary>
    /// True when at least one slot was claimed with the mouse.
    /// </summary>
    public bool IsAnyMousePlayer()
    {
        foreach (var create in m_CreateUIs)
        {
            if (create.m_ClaimDevice.m_Type == AssignDevice.Type.Mouse)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Lists the Rewired players not bound to any create UI.
    /// </summary>
    public List<Player> GetUnusedRewiresPlayers()
    {
        List<Player> retList = new List<Player>();
        foreach (Player recp in ReInput.players.Players)
        {
            bool found = false;
            foreach (var ui in m_CreateUIs)
            {
                if (ui.m_RewiredPlayer == recp)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                retList.Add(recp);
            }
        }
        return retList;
    }

    /// <summary>
    /// When resuming, counts the create UIs that have a Photon ID other than -1. Otherwise it
    /// returns the number of create UIs.
    /// </summary>
    public int GetNumUnassignedSlot()
    {
        int count = 0;
        if (m_IsResuming)
        {
            foreach (var ui in m_CreateUIs)
            {
                if (ui.m_PhotonID != -1)
                {
                    ++count;
                }
            }
            return count;
        }
        else
        {
            return m_CreateUIs.Count;
        }
    }

    /// <summary>
    /// Hands every connected joystick to the system player without removing it from other players.
    /// </summary>
    public void AssignAllControllerToSystem()
    {
        foreach (Joystick rj in ReInput.controllers.Joysticks)
        {
            FTKInput.Instance.m_SystemPlayer.controllers.AddController(rj, false);
        }
    }
}
