using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using GridEditor;
using UnityEngine;

/// <summary>
/// The run's flow on every client: difficulty and rules, rounds and the time of day, the party's shared state.
/// </summary>
public class GameFlow : FTKNetworkNonMC
{
    /// <summary>
    /// The game rules of a run: each game parameter with its value.
    /// </summary>
    [Serializable]
    public class Rules2
    {
        public Dictionary<FTK_gameParams.ID, float> m_Params = new Dictionary<FTK_gameParams.ID, float>();

        public void SetHashTable(Hashtable _table)
        {
            foreach (KeyValuePair<FTK_gameParams.ID, float> param in m_Params)
            {
                _table[param.Key.ToString()] = param.Value;
            }
        }
    }

    static GameFlow gGameFlow;

    public static GameFlow Instance
    {
        get
        {
            if (gGameFlow == null)
            {
                gGameFlow = FindObjectOfType<GameFlow>();
            }
            return gGameFlow;
        }
    }

    public int m_RoundsPerDay = 14;

    public int m_KrakenWardRadius = 2;

    [NonSerialized]
    public GameDifficulty.DifficultyType m_GameDifficultyType;

    [NonSerialized]
    public Rules2 m_Rules = new Rules2();

    [NonSerialized]
    public FTKRandom m_Random;

    [NonSerialized]
    public int m_StartTurnIndex;

    [NonSerialized]
    public int m_RoundCount;

    [NonSerialized]
    public int m_LifePool;

    [NonSerialized]
    public int m_Chaos;

    [NonSerialized]
    public bool m_SpectatorMode;

    [NonSerialized]
    public bool m_SpectatorFollowBroken;

    [NonSerialized]
    public CharacterOverworld m_DungeonEnterCow;

    [NonSerialized]
    public MiniHexDungeon m_DungeonEntered;

    public int m_MaxChaos = 5;

    /// <summary>
    /// The level is the day of the run: it goes up every RoundsPerDay rounds.
    /// </summary>
    public int CurrentGameLevel
    {
        get { return m_RoundCount / RoundsPerDay; }
    }

    public bool IsThereChaos
    {
        get { return m_Chaos > 0; }
    }

    public bool FullChaos
    {
        get { return m_Chaos >= m_MaxChaos; }
    }

    public int RoundsPerDay
    {
        get { return m_RoundsPerDay; }
    }

    public int TimeIndex
    {
        get { return m_RoundCount % RoundsPerDay; }
    }

    public GameDifficulty GameDifficulty
    {
        get { return GameDefinition.Instance.m_GameDifficulties[m_GameDifficultyType]; }
    }

    public bool m_AutoEndTurnOverworld = true;

    public bool GetIsAutoEndTurnOverworld()
    {
        return m_AutoEndTurnOverworld;
    }

    public bool IsPermaDeath
    {
        get { return m_LifePool <= 0; }
    }

    public void SetGameModeDifficulty(GameDifficulty.DifficultyType _diff)
    {
        m_GameDifficultyType = _diff;
    }

    /// <summary>
    /// The run's rules become a copy of the difficulty's, so changing them leaves the definition as it is.
    /// </summary>
    public void SetRulesFromGameDifficulty(GameDifficulty.DifficultyType _diff)
    {
        m_Rules = new Rules2 { m_Params = new Dictionary<FTK_gameParams.ID, float>(GameDefinition.Instance.m_GameDifficulties[_diff].m_Rules.m_Params) };
    }

    public bool AreAllCharacterDead()
    {
        return FTKHub.Instance.m_CharacterOverworlds.TrueForAll(_cow => _cow.m_WaitForRespawn);
    }

    public void RemoveScourge()
    {
    }

    /// <summary>
    /// Every character has moved: the round count goes on and the time of day follows it.
    /// </summary>
    [PunRPC]
    public void EndRound()
    {
        m_RoundCount++;
        FTKHub.Instance.m_TimeOfDayProperties.SetTimeOfDay();
        GameLogic.Instance.UpdatePOITurn(true);
    }

    [PunRPC]
    public void SetLifePool(int _lifePool)
    {
        m_LifePool = _lifePool;
    }

    [PunRPC]
    public void SetChaos(int _chaos)
    {
        m_Chaos = _chaos;
    }
}
