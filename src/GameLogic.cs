using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's hub in the scene: the game mode and its rooms, the shared lore unlocks and the world managers.
/// </summary>
public class GameLogic : FTKNetworkNonMC
{
    public enum GameMode
    {
        SinglePlayer,
        Multiplayer,
        LocalMultiplayer,
    }

    [Flags]
    public enum SharedUnlocks
    {
        Unlock = 1,
        Reveal = 2,
    }

    public const float HEX_UNIT = 1f;

    public static GameMode gGameMode;

    static GameLogic gGameLogic;

    public static GameLogic Instance
    {
        get
        {
            if (gGameLogic == null)
            {
                gGameLogic = FindObjectOfType<GameLogic>();
            }
            return gGameLogic;
        }
    }

    public TownManager m_TownManager;

    public WeatherManager m_WeatherManager;

    public DayManager m_DayManager;

    public SanctumManager m_SanctumManager;

    public DamageCalculator m_DamageCalculator;

    public float m_TownTeleportSkillMod;

    public HazardHexManager m_HazardHexManager;

    public VolcanoManager m_VolcanoManager;

    public AlluringPoolManager m_AlluringPoolManager;

    public MiniEncounterManager m_MiniEncounterManager;

    public MiscManager m_MiscManager;

    /// <summary>
    /// The realm of each big hex of the board, by its index.
    /// </summary>
    [NonSerialized]
    public Dictionary<int, GridEditor.FTK_realm.ID> m_BigHexInRealm = new Dictionary<int, GridEditor.FTK_realm.ID>();

    public int m_SpellRevealRadius = 2;

    /// <summary>
    /// The XP a character needs for each player level: entry n is the total for level n + 1.
    /// </summary>
    public int[] m_PlayerLevelXp = new int[0];

    [NonSerialized]
    public GameMode m_GameMode;

    [NonSerialized]
    public SharedUnlocks[] m_SharedUnlocks;

    [NonSerialized]
    public Dictionary<int, Quest> m_QuestTable = new Dictionary<int, Quest>();

    [NonSerialized]
    public List<HexLand> m_AllShoreHexes = new List<HexLand>();

    [NonSerialized]
    public Dictionary<MiniHexInfo.MiniHexType, List<MiniHexInfo>> m_MiniHexList = new Dictionary<MiniHexInfo.MiniHexType, List<MiniHexInfo>>();

    [NonSerialized]
    public Dictionary<GridEditor.FTK_realm.ID, Vector3> m_RealmAverageCenters = new Dictionary<GridEditor.FTK_realm.ID, Vector3>();
    public List<GridEditor.FTK_itembase.ID> m_CantSellOrDiscardItems = new List<GridEditor.FTK_itembase.ID>();

    public bool IsSinglePlayer()
    {
        return m_GameMode == GameMode.SinglePlayer;
    }

    public bool IsMultiplayer()
    {
        return m_GameMode == GameMode.Multiplayer;
    }

    public bool IsLocalMultiplayer()
    {
        return m_GameMode == GameMode.LocalMultiplayer;
    }

    public void CreateOfflineRoom(string _roomName)
    {
        PhotonNetwork.offlineMode = true;
        PhotonNetwork.CreateRoom(_roomName);
    }

    public void CreateOnlineRoom(string _roomName, bool _isVisible)
    {
        PhotonNetwork.CreateRoom(_roomName, new RoomOptions { IsVisible = _isVisible });
    }

    /// <summary>
    /// Raises the flag the title screen reads to show that new lore is in the store.
    /// </summary>
    public void SetNewLore()
    {
        PlayerPrefs.SetInt(StartGameFE.MainScreen.NEW_LORE, 1);
    }

    /// <summary>
    /// Gathers the board's points of interest by kind, its shore hexes and the average centre of
    /// each realm's land hexes.
    /// </summary>
    public void InitializePOIMapData()
    {
        m_MiniHexList.Clear();
        foreach (MiniHexInfo.MiniHexType type in Enum.GetValues(typeof(MiniHexInfo.MiniHexType)))
        {
            m_MiniHexList[type] = new List<MiniHexInfo>();
        }
        m_AllShoreHexes.Clear();
        m_RealmAverageCenters.Clear();
        Dictionary<GridEditor.FTK_realm.ID, int> counts = new Dictionary<GridEditor.FTK_realm.ID, int>();
        foreach (HexLand hl in GameStart.Instance.m_Board.GetComponentsInChildren<HexLand>())
        {
            if (hl.m_POI != null)
            {
                m_MiniHexList[hl.m_POI.m_MiniHexType].Add(hl.m_POI);
            }
            if (hl.IsShore())
            {
                m_AllShoreHexes.Add(hl);
            }
            if (!hl.IsWater())
            {
                GridEditor.FTK_realm.ID realm = hl.GetRealm();
                Vector3 sum;
                m_RealmAverageCenters.TryGetValue(realm, out sum);
                m_RealmAverageCenters[realm] = sum + hl.transform.position;
                counts.TryGetValue(realm, out int count);
                counts[realm] = count + 1;
            }
        }
        foreach (KeyValuePair<GridEditor.FTK_realm.ID, int> realmCount in counts)
        {
            m_RealmAverageCenters[realmCount.Key] /= realmCount.Value;
        }
    }

    /// <summary>
    /// Leaves the network and loads the title scene again; the title's first frame picks up a pending invite.
    /// </summary>
    public void RestartGame()
    {
        PhotonNetwork.Disconnect();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    public void AnimateDecLife(Transform _target)
    {
    }

    public List<MiniHexInfo> GetPOIList(MiniHexInfo.MiniHexType _type)
    {
        List<MiniHexInfo> list;
        if (!m_MiniHexList.TryGetValue(_type, out list))
        {
            list = m_MiniHexList[_type] = new List<MiniHexInfo>();
        }
        return list;
    }

    GameLogicManagerBase[] Managers
    {
        get { return new GameLogicManagerBase[] { m_HazardHexManager, m_VolcanoManager, m_AlluringPoolManager, m_MiniEncounterManager, m_MiscManager }; }
    }

    /// <summary>
    /// At the start of a game (new or loaded) the board's big hexes are listed by realm and each manager is set up.
    /// </summary>
    public void InitializeManagers(bool _isLoadGame)
    {
        m_BigHexInRealm.Clear();
        foreach (HexLand hex in FindObjectsOfType<HexLand>())
        {
            m_BigHexInRealm[hex.m_ParentIndex] = hex.GetRealm();
        }
        foreach (GameLogicManagerBase manager in Managers)
        {
            manager.Initialize(_isLoadGame);
        }
    }

    /// <summary>
    /// At the start of each round every manager runs its round: hazards, volcanoes, pools, mini encounters, upkeep.
    /// </summary>
    public void UpdateManagers(bool _isNewRound)
    {
        foreach (GameLogicManagerBase manager in Managers)
        {
            manager.UpdateTurn(_isNewRound);
        }
    }

    public void SetWaitRound()
    {
        GameFlowMC.Instance.SetWaitRound();
    }

    public void ResumeWaitRound()
    {
        GameFlowMC.Instance.ResumeWaitRound();
    }

    /// <summary>
    /// Continues once no point of interest on the board is decaying any more.
    /// </summary>
    [PunRPC]
    public void WaitForDecayFinishRPC(ContinueFSM _cfsm)
    {
        StartCoroutine(WaitForDecayFinish(_cfsm));
    }

    System.Collections.IEnumerator WaitForDecayFinish(ContinueFSM _cfsm)
    {
        while (FindObjectsOfType<MiniHexInfo>().Any(_poi => _poi.m_Decaying))
        {
            yield return null;
        }
        _cfsm.Continue();
    }

    /// <summary>
    /// A point of interest is due to be cleaned up once it has been on the board _rounds rounds; each new
    /// round counts one.
    /// </summary>
    public bool IsCleanUpHex(int _rounds, MiniHexInfo _hex, bool _isNewRound = true)
    {
        if (_isNewRound)
        {
            _hex.m_RoundsOnBoard++;
        }
        return !_hex.m_Decaying && _hex.m_RoundsOnBoard >= _rounds;
    }

    /// <summary>
    /// A random mini encounter of the table that spawns this way, leaving out once-per-session ones already
    /// placed; None when none is left.
    /// </summary>
    public GridEditor.FTK_miniEncounter.ID GetMiniEncounter(HexLand _hex, GridEditor.FTK_miniEncounter.SpawnOption _spawn)
    {
        List<GridEditor.FTK_miniEncounter.ID> options = new List<GridEditor.FTK_miniEncounter.ID>();
        foreach (GridEditor.FTK_miniEncounter entry in GridEditor.FTK_miniEncounterDB.GetDB().m_Array)
        {
            GridEditor.FTK_miniEncounter.ID id = (GridEditor.FTK_miniEncounter.ID)Enum.Parse(typeof(GridEditor.FTK_miniEncounter.ID), entry.m_ID);
            if (entry.m_Spawn == _spawn && !(entry.m_OncePerSession && m_MiniEncounterManager.HasOncePerSessionEntry(id)))
            {
                options.Add(id);
            }
        }
        return options.Count > 0 ? options[UnityEngine.Random.Range(0, options.Count)] : GridEditor.FTK_miniEncounter.ID.None;
    }

    public CharacterOverworld GetCurrentCOW()
    {
        return GameFlowMC.Instance.m_PlayerCurrentTurn.GetCow();
    }

    public CharacterOverworld GetCurrentCombatCOW()
    {
        return FTKHub.Instance.m_CharacterOverworlds.Find(_cow => _cow.m_CharacterStats.m_IsCombatTurn);
    }

    public Dictionary<MiniHexServiceType, int> m_ServiceBaseCosts = new Dictionary<MiniHexServiceType, int>
    {
        { MiniHexServiceType.Inn, 10 },
        { MiniHexServiceType.Healer, 15 },
        { MiniHexServiceType.Priest, 20 },
        { MiniHexServiceType.Meditation, 10 },
        { MiniHexServiceType.BoatRepair, 20 },
        { MiniHexServiceType.BoatReclaim, 0 },
    };

    /// <summary>
    /// The towns take their turn (the managers run the other locations'); at a new round they restock.
    /// </summary>
    public void UpdatePOITurn(bool _isNewRound)
    {
        foreach (MiniHexInfo town in GetPOIList(MiniHexInfo.MiniHexType.Town).ToArray())
        {
            town.UpdateTurn(_isNewRound);
        }
        if (_isNewRound)
        {
            m_TownManager.RestockTowns();
        }
    }

    public int GetServiceBaseCost(MiniHexServiceType _serviceType)
    {
        return m_ServiceBaseCosts[_serviceType];
    }

    /// <summary>
    /// Reveals the hexes within the radius of the given hex.
    /// </summary>
    public void RevealHexLand(HexLand _hexLand, int _radius)
    {
        List<HexLand> range = new List<HexLand>();
        _hexLand.GetRange(_radius, HexLand.SelectType.All, range);
        foreach (HexLand hex in range)
        {
            hex.m_IsRevealed = true;
        }
    }

    /// <summary>
    /// Puts an effect from Resources on a hex.
    /// </summary>
    public GameObject InstantiateGameObjectOnHexland(string _resource, HexLandID _hexLandID, string _name = "")
    {
        HexLand hex = _hexLandID.GetHexLand();
        GameObject prefab = Resources.Load<GameObject>(_resource);
        GameObject go = prefab != null ? Instantiate(prefab) : new GameObject(_resource);
        go.transform.SetParent(hex.transform, false);
        if (!string.IsNullOrEmpty(_name))
        {
            go.name = _name;
        }
        return go;
    }
}
