using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The run's flow kept by the master client: the players, whose turn it is and the map's readiness.
/// </summary>
public class GameFlowMC : FTKNetworkMC
{
    public class FTKPlayerInfo
    {
        public FTKPlayerID m_FTKPlayerID;

        public FTKPlayerInfo(int _turnIndex, int _photonID)
        {
            m_FTKPlayerID = new FTKPlayerID(_turnIndex, _photonID);
        }
    }

    public static int gMaxPlayers = 3;

    static GameFlowMC gGameFlowMC;

    public static GameFlowMC Instance
    {
        get
        {
            if (gGameFlowMC == null)
            {
                gGameFlowMC = FindObjectOfType<GameFlowMC>();
            }
            return gGameFlowMC;
        }
    }

    [NonSerialized]
    public bool m_IsMapReady;

    [NonSerialized]
    public float m_MapGenerationStartTime;

    [NonSerialized]
    public List<FTKPlayerInfo> m_PlayerInfos = new List<FTKPlayerInfo>();

    [NonSerialized]
    public List<HexInfo> m_BorderHexInfos = new List<HexInfo>();

    [NonSerialized]
    public FTKPlayerID m_PlayerCurrentTurn = FTKPlayerID.Null;

    [NonSerialized]
    public int m_WaitRound;

    /// <summary>
    /// The round goes on only once every manager that asked it to wait has resumed it.
    /// </summary>
    public bool IsRoundWaiting
    {
        get { return m_WaitRound > 0; }
    }

    public void SetWaitRound()
    {
        m_WaitRound++;
    }

    public void ResumeWaitRound()
    {
        m_WaitRound--;
    }

    /// <summary>
    /// The master makes the mini encounter on the hex; it is known (shown) or hidden as asked.
    /// </summary>
    [PunRPC]
    public void SpawnMiniEncounterHex(int _parentIndex, int _index, int _type, bool _known, bool _isLoading)
    {
        HexLand hex = FTKHub.Instance.GetHexLand(new HexLandID(_parentIndex, _index));
        UnityEngine.GameObject go = PhotonNetwork.InstantiateSceneObject("MMminiEncounter", hex.transform.position, UnityEngine.Quaternion.identity, 0, new object[] { _isLoading, _parentIndex, _index, _type, _known });
        go.GetComponent<MiniHexInfo>().RPCAllSelf("StateDataDeserialize", string.Empty, true);
    }

    [PunRPC]
    public void SetPlayerCurrentTurn(FTKPlayerID _player)
    {
        m_PlayerCurrentTurn = _player;
    }

    /// <summary>
    /// The current character's turn ends and the next in turn order begins; when the turn comes
    /// back round to the first player, the round ends first and the next turn waits for the
    /// managers that hold the round.
    /// </summary>
    [PunRPC]
    public void EndTurn()
    {
        m_PlayerCurrentTurn.GetCow().RPCAllSelf("EndTurn", null);
        int next = (m_PlayerInfos.FindIndex(_info => _info.m_FTKPlayerID == m_PlayerCurrentTurn) + 1) % m_PlayerInfos.Count;
        if (next == GameFlow.Instance.m_StartTurnIndex)
        {
            GameFlow.Instance.RPCAllSelf("EndRound", null);
            GameLogic.Instance.UpdateManagers(true);
        }
        StartCoroutine(BeginTurnOnceRoundGoesOn(next));
    }

    IEnumerator BeginTurnOnceRoundGoesOn(int _next)
    {
        while (IsRoundWaiting)
        {
            yield return null;
        }
        RPCAllSelf("SetPlayerCurrentTurn", m_PlayerInfos[_next].m_FTKPlayerID);
        m_PlayerCurrentTurn.GetCow().RPCAllSelf("BeginTurn", false);
    }
}
