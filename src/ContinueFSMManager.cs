/*
 * Keeps each client's registry of ContinueFSM instances and receives the ContinueRPC calls that
 * route continuations back to their creator. Entries are keyed first by the creator's Photon
 * player ID and then by continuation ID. Register issues new IDs to local instances, and Add files
 * instances whose IDs arrived over the network.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using HutongGames.PlayMaker;

public class ContinueFSMManager : FTKNetworkNonMC
{
    private static ContinueFSMManager gContinueFSMManager = null;
    /// <summary>
    /// Looked up with FindObjectOfType on first access and cached; while none exists in the scene
    /// it returns null and searches again on the next access.
    /// </summary>
    public static ContinueFSMManager Instance
    {
        get
        {
            if (gContinueFSMManager == null)
            {
                gContinueFSMManager = UnityEngine.Object.FindObjectOfType<ContinueFSMManager>();
            }

            return gContinueFSMManager;
        }
    }
    [System.NonSerialized]
    public Dictionary<int,Dictionary<int,ContinueFSM>> m_ContinueFSMs = new Dictionary<int,Dictionary<int,ContinueFSM>>();
    /// <summary>
    /// Next continuation ID, starting at 0; IDs are unique only within this manager, so lookups
    /// always pair them with the caller ID.
    /// </summary>
    private int m_NextContinueID;


    /// <summary>
    /// Unknown pairs are logged and dropped. After Continue, the entry is removed once its count is
    /// 0, so a later RPC for the same pair takes the error path.
    /// </summary>
    [PunRPC]
    public void ContinueRPC(
        int _callerID, 
        int _continueID, 
        object _continueResult)
    {
        if( !m_ContinueFSMs.ContainsKey(_callerID) )
        {
            Debug.LogError("ContinueRPC no " + _callerID);
            return;
        }
        if( !m_ContinueFSMs[_callerID].ContainsKey(_continueID) )
        {
            Debug.LogError("ContinueRPC no " + _callerID + "-" + _continueID);
            return;
        }
        
        ContinueFSM _cfsm = m_ContinueFSMs[_callerID][_continueID];
        _cfsm.Continue(_continueResult);
        if( _cfsm.m_WaitCount == 0 )
        {
            m_ContinueFSMs[_callerID].Remove(_continueID);
        }
    }

    public void Register(ContinueFSM _cfsm)
    {
        _cfsm.m_ID = m_NextContinueID++;
        _cfsm.m_CallerID = PhotonNetwork.player.ID;
        _cfsm.m_IsLocal = true;
        if( !m_ContinueFSMs.ContainsKey(_cfsm.m_CallerID) )
        {
            m_ContinueFSMs[_cfsm.m_CallerID] = new Dictionary<int,ContinueFSM>();
        }

        // An existing entry under the same pair is overwritten.
        m_ContinueFSMs[_cfsm.m_CallerID][_cfsm.m_ID] = _cfsm;
    }
    public void Add(ContinueFSM _cfsm)
    {
        if( !m_ContinueFSMs.ContainsKey(_cfsm.m_CallerID) )
        {
            m_ContinueFSMs[_cfsm.m_CallerID] = new Dictionary<int,ContinueFSM>();
        }

        m_ContinueFSMs[_cfsm.m_CallerID][_cfsm.m_ID] = _cfsm;
    }

}
