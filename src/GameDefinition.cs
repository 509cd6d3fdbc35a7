using System;
using System.Collections.Generic;
using System.Linq;
using Google2u;
using GridEditor;
using UnityEngine;

/// <summary>
/// One adventure or the tutorial: its texts, save name, game modes, difficulties and stages.
/// </summary>
public class GameDefinition : ScriptableObject
{
    public enum ModeType
    {
        Adventure,
        EndlessDungeon,
    }

    [Serializable]
    public class RealmProperties
    {
        public float m_TownCostMultiplier = 1f;
    }

    /// <summary>
    /// The definition chosen on the title screen (uiStartGame.m_GameDefName), else the first one.
    /// </summary>
    public static GameDefinition Instance
    {
        get
        {
            string name = uiStartGame.Instance != null ? uiStartGame.Instance.m_GameDefName : null;
            GameDefinition def;
            GameDefManager.Instance.m_GameDefinitions.TryGetValue(string.IsNullOrEmpty(name) ? GameDefManager.Instance.m_FirstGameDef : name, out def);
            return def;
        }
    }

    public string m_GUID;
    public string m_DisplayName;
    public string m_DisplayInfoText;
    public string m_LastChaosWarning;
    public string m_QuestHasFailedMsg;
    public int m_SelectionPriority;
    public string m_SaveFilename;
    public ModeType m_ModeType;
    public GameLogic.GameMode[] m_GameModes = new GameLogic.GameMode[0];
    public Dictionary<GameDifficulty.DifficultyType, GameDifficulty> m_GameDifficulties = new Dictionary<GameDifficulty.DifficultyType, GameDifficulty>();
    public List<string> m_DifficultyStat = new List<string>();
    public Sprite m_AttractImage;
    public bool m_HasTextIntro;
    public bool m_RandomStartPlayer;
    public bool m_UnlockProgress;
    public bool m_HideStoneHeroes;
    public bool m_HideSanctums;
    public float m_MerchantPriceScale = 1.2f;
    public Dictionary<FTK_townStats.ID, TownProperties> m_TownProperties = new Dictionary<FTK_townStats.ID, TownProperties>();
    public TownProperties m_DefaultTownProperties = new TownProperties { m_SideQuestsAvailable = 2 };
    public Dictionary<FTK_realm.ID, RealmProperties> m_RealmProperties = new Dictionary<FTK_realm.ID, RealmProperties>();
    public RealmProperties m_DefaultRealmProperties = new RealmProperties();
    public GameStage[] m_StagesArray = new GameStage[0];
    public FTK_talkingHead.ID m_GeneralMessageTalker;
    public int m_MiniEncounterSpawnsPerDay;
    public Dictionary<Quest.Reward, StapleQuestProperties> m_StapleQuests = new Dictionary<Quest.Reward, StapleQuestProperties>();
    public string m_Map = "Fahrul";
    public FTK_realm.ID m_StartRealm = FTK_realm.ID.Plains;

    [NonSerialized]
    FTK_realm.ID m_ChosenStartRealm;
    [NonSerialized]
    List<FTK_realm.ID> m_MapRealms = new List<FTK_realm.ID>();

    [NonSerialized]
    int m_CurrentStage;

    [NonSerialized]
    public StoryQuest m_MainQuest;

    public string Name
    {
        get { return m_GUID; }
    }

    public bool IsTutorial()
    {
        return m_GUID == GameDefManager.Instance.m_TutorialGUID;
    }

    public string GetDisplayName()
    {
        return FTKHub.Localized<TextMenu>(m_DisplayName);
    }

    public string GetDisplayInfoText()
    {
        return FTKHub.Localized<TextMenu>(m_DisplayInfoText);
    }

    public string GetSaveFileID()
    {
        return m_SaveFilename;
    }

    /// <summary>
    /// The place of the difficulty in the definition's list (the dropdown's order), or -1.
    /// </summary>
    public int GetIndexByDiff(GameDifficulty.DifficultyType _diff)
    {
        return m_GameDifficulties.Keys.ToList().IndexOf(_diff);
    }

    public GameDifficulty.DifficultyType GetDiffTypeByIndex(int _index)
    {
        return m_GameDifficulties.Keys.ElementAt(_index);
    }

    public GameLogic.GameMode[] GetSupportedGameMode()
    {
        return m_GameModes;
    }

    public static string[] GetSupportedGameModeString(GameLogic.GameMode[] _modes)
    {
        return Array.ConvertAll(_modes, _mode => FTKHub.Localized<TextMenu>(uiStartGame.Instance.m_GameModeNames[_mode]));
    }

    /// <summary>
    /// The stage of a realm: the realms count from the start realm in the board's order, one stage
    /// each, and none is past the game's current stage.
    /// </summary>
    public GameStage GetCappedStage(FTK_realm.ID _realm)
    {
        int realmStage = Math.Max(0, m_MapRealms.IndexOf(_realm) - m_MapRealms.IndexOf(m_ChosenStartRealm));
        return m_StagesArray[Math.Min(realmStage, m_CurrentStage)];
    }

    public string GetLastChaosWarning()
    {
        return FTKHub.Localized<TextLore>(m_LastChaosWarning);
    }

    public string GetQuestHasFailedMsg()
    {
        return FTKHub.Localized<TextLore>(m_QuestHasFailedMsg);
    }

    public GameStage GetGameStage()
    {
        return m_StagesArray[m_CurrentStage];
    }

    public void Initialize(FTK_realm.ID[] _preferredStartRealm)
    {
        m_CurrentStage = 0;
        m_ChosenStartRealm = _preferredStartRealm != null && _preferredStartRealm.Length > 0 ? _preferredStartRealm[0] : m_StartRealm;
        InitializeStoryQuest();
    }

    /// <summary>
    /// The realms of the built board, in the order its lands come.
    /// </summary>
    public void ComputeMapInfo()
    {
        m_MapRealms.Clear();
        foreach (HexLand hl in GameStart.Instance.m_Board.GetComponentsInChildren<HexLand>())
        {
            if (!m_MapRealms.Contains(hl.GetRealm()))
            {
                m_MapRealms.Add(hl.GetRealm());
            }
        }
        ComputeStoryQuestMapInfo();
    }

    /// <summary>
    /// The current stage's story quest comes into the scene from its prefab, its sub-quests collected.
    /// </summary>
    void InitializeStoryQuest()
    {
        m_MainQuest = null;
        GameStage stage = GetGameStage();
        if (!string.IsNullOrEmpty(stage.m_StoryQuest))
        {
            m_MainQuest = Instantiate(Resources.Load<StoryQuest>(stage.m_StoryQuest));
            m_MainQuest.Initialize(stage, true, null, null);
        }
    }

    /// <summary>
    /// Each quest of the story quest's hierarchy takes its board places, then the main quest and its
    /// sub-quests enter the game's quest table.
    /// </summary>
    void ComputeStoryQuestMapInfo()
    {
        if (m_MainQuest == null)
        {
            return;
        }
        foreach (StoryQuest quest in m_MainQuest.GetComponentsInChildren<StoryQuest>())
        {
            quest.ComputeMapInfo();
        }
        new Quest(m_MainQuest, 0);
    }

    /// <summary>
    /// The characters start at the capital of the start realm.
    /// </summary>
    public bool IsStartPOI(MiniHexTown _town)
    {
        return _town.m_HexLand.GetRealm() == m_ChosenStartRealm && FTK_townStatsDB.GetDB().GetEntry(_town.m_ID).m_RealmCapital;
    }

    public TownProperties GetTownProperties(FTK_townStats.ID _town)
    {
        TownProperties properties;
        return m_TownProperties.TryGetValue(_town, out properties) ? properties : m_DefaultTownProperties;
    }

    public RealmProperties GetRealmProperties(FTK_realm.ID _realm)
    {
        RealmProperties properties;
        return m_RealmProperties.TryGetValue(_realm, out properties) ? properties : m_DefaultRealmProperties;
    }
}
