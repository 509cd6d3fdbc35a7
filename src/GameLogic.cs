using System;
using System.Collections.Generic;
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
        foreach (KeyValuePair<GridEditor.FTK_realm.ID, int> count in counts)
        {
            m_RealmAverageCenters[count.Key] /= count.Value;
        }
    }

    public void RestartGame()
    {
    }

    public void AnimateDecLife(Transform _target)
    {
    }

    public List<MiniHexInfo> GetPOIList(MiniHexInfo.MiniHexType _type)
    {
        return m_MiniHexList[_type];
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
    /// Every location takes its turn; at a new round the towns restock.
    /// </summary>
    public void UpdatePOITurn(bool _isNewRound)
    {
        foreach (List<MiniHexInfo> list in m_MiniHexList.Values)
        {
            foreach (MiniHexInfo poi in list.ToArray())
            {
                poi.UpdateTurn(_isNewRound);
            }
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
            hex.m_Revealed = true;
        }
    }

    /// <summary>
    /// Puts an effect from Resources on a hex.
    /// </summary>
    public GameObject InstantiateGameObjectOnHexland(string _resource, HexLandID _hexLandID, string _name = "")
    {
        HexLand hex = _hexLandID.GetHexLand();
        GameObject prefab = Resources.Load<GameObject>(_resource);
        GameObject go = prefab != null ? Instantiate(prefab, hex.transform) : new GameObject(_resource);
        go.transform.SetParent(hex.transform, false);
        if (!string.IsNullOrEmpty(_name))
        {
            go.name = _name;
        }
        return go;
    }
}
