/*
 * Tracks a continuation that completes once enough Continue calls have reached the client that
 * created it. Each constructor registers the instance with ContinueFSMManager, which assigns an ID
 * and files it under the local player, and SetWaitCount then sets how many calls are needed. On
 * the creating client, Continue counts down and at zero runs one completion target: an object
 * callback, a plain callback or a PlayMaker FSM event. On any other client, Continue forwards the
 * call to the creator as a ContinueRPC. Serialize and Deserialize carry only the caller and
 * continuation IDs, so a received copy routes back to the creator.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ExitGames.Client.Photon;

/// <summary>
/// A class that used to wait messages from other clients
/// </summary>
public class ContinueFSM
{
    public enum WaitClients
    {
        None = 0,
        Self = 1,
        All = 2,
        AllButSelf = 3,
    }

    /// <summary>
    /// Photon player ID of the creating client and the continuation's ID within that client;
    /// Register fills both, and an m_ID of -1 makes Continue do nothing.
    /// </summary>
    public int m_CallerID = -1;
    public int m_ID = -1;

    public bool m_IsLocal;
    public WaitClients m_WaitClients = WaitClients.Self;
    /// <summary>
    /// Continue calls still expected before completion, counted down only on the creating client.
    /// Example: with All and three players in the room it starts at 3, and the third call fires the
    /// target.
    /// </summary>
    public int m_WaitCount = 1;

    public Fsm m_FSM;
    
    /// <summary>
    /// Event name or value handed to the completion target when Continue is called without a value
    /// of its own.
    /// </summary>
    private object m_ContinueObject;
    private System.Action m_CompleteDelegate;
    private System.Action<object> m_CompleteDelegate_1;
    /// <summary>
    /// Every constructor registers before calling SetWaitCount, so the IDs are set before the
    /// instance can be continued.
    /// </summary>
    public ContinueFSM(WaitClients _waitClients = WaitClients.Self)
    {
        ContinueFSMManager.Instance.Register(this);
        SetWaitCount(_waitClients);
    }

    public ContinueFSM(Fsm _fsm, string _event, WaitClients _waitClients = WaitClients.Self)
    {
        ContinueFSMManager.Instance.Register(this);
        SetWaitCount(_waitClients);
        m_FSM = _fsm;
        m_ContinueObject = _event;
    }
    /// <summary>
    /// Reuses the FSM of another continuation, so this one raises its event on the same state
    /// machine.
    /// </summary>
    public ContinueFSM(ContinueFSM _cfsm, string _event, WaitClients _waitClients = WaitClients.Self)
    {
        ContinueFSMManager.Instance.Register(this);
        SetWaitCount(_waitClients);
        m_FSM = _cfsm.m_FSM;
        m_ContinueObject = _event;
    }
    public ContinueFSM(System.Action<object> _action, WaitClients _waitClients = WaitClients.Self)
    {
        ContinueFSMManager.Instance.Register(this);
        SetWaitCount(_waitClients);
        m_CompleteDelegate_1 = _action;
    }
    public ContinueFSM(System.Action _action, WaitClients _waitClients = WaitClients.Self)
    {
        ContinueFSMManager.Instance.Register(this);
        SetWaitCount(_waitClients);
        m_CompleteDelegate = _action;
    }

    public void SetWaitCount(WaitClients _waitClients)
    {
        m_WaitClients = _waitClients;
        // Counts are read from the room's player list when this runs and are stored, so later
        // joins or leaves do not change them. Example: with 4 players, AllButSelf waits for 3
        // calls and All waits for 4.
        switch( m_WaitClients )
        {
            case WaitClients.None:
                // With None the count starts at 0 and Continue never decrements it, so every
                // Continue on the creator runs the completion target.
                m_WaitCount = 0;
            break;

            case WaitClients.Self:
                m_WaitCount = 1;
            break;

            case WaitClients.AllButSelf:
                m_WaitCount = PhotonNetwork.playerList.Length - 1;
            break;

            case WaitClients.All:
                m_WaitCount = PhotonNetwork.playerList.Length;
            break;
        }
    }

    public void MakeWaitAllClient()
    {
        SetWaitCount(WaitClients.All);
    }

    public void Continue(object _v = null)
    {
        // An m_ID of -1 means the instance has no ID, and such an instance is neither counted nor
        // forwarded.
        if( m_ID == -1 )
        {
            return;
        }
        // The count is kept only by the creator; the second test covers a local player ID of -1 on
        // an instance marked local.
        if( m_CallerID == PhotonNetwork.player.ID || 
            ( PhotonNetwork.player.ID == -1 && m_IsLocal) )
        {
            if( m_WaitClients != WaitClients.None )
            {
            m_WaitCount --;
            }
            if( m_WaitCount < 0 )
            {
                Debug.Log("ContinueFSM::Continue(object _v) m_WaitCount is less than 0" );
            }
            
            if( m_WaitCount == 0 )
            {
                // Only one target runs, checked in this order: the object callback, then the plain
                // callback, then the FSM.
                if( m_CompleteDelegate_1 != null )
                {
                    // The object callback gets the Continue value if one is given, otherwise the
                    // stored object, otherwise null.
                    if( _v != null )
                    {
                        m_CompleteDelegate_1(_v);
                    }
                    else if( m_ContinueObject != null )
                    {
                        m_CompleteDelegate_1(m_ContinueObject);
                    }
                    else
                    {
                        m_CompleteDelegate_1(null);
                    }
                }
                else if( m_CompleteDelegate != null )
                {
                    m_CompleteDelegate();
                }
                else if( m_FSM != null )
                {

                    // The event name comes from the value only when it is a string, with a stored
                    // string as the fallback.
                    if( _v != null && _v.GetType() == typeof(string) )
                    {
                        m_FSM.Event(_v.ToString());
                    }
                    else if( m_ContinueObject != null && m_ContinueObject.GetType() == typeof(string) )
                    {
                        m_FSM.Event(m_ContinueObject.ToString());
                    }
                    else
                    {
                        Debug.Log("ContinueFSM::Continue(object _v) _v is null and has m_FSM" );
                    }
                }
            }
        }
        else
        {
            // Sends the call to the creating client, whose manager looks up the ID pair and runs
            // Continue there so the count drops on the creator.
            ContinueFSMManager.Instance.RPC_Client(
                "ContinueRPC",
                new FTKPlayerID( 0, m_CallerID ),
                m_CallerID,
                m_ID,
                _v);
        }
    }

    public void SetEvent(string _event)
    {
        m_ContinueObject = _event;
    }
    public void SetObject(object _v)
    {
        m_ContinueObject = _v;
    }

    /// <summary>
    /// Writes the caller ID and then the continuation ID as 4-byte Photon ints into a fixed 8-byte
    /// buffer; Deserialize reads them back in the same order.
    /// </summary>
    public static byte[] Serialize(System.Object customobject)
    {
        ContinueFSM _cfsm = (ContinueFSM)customobject;

        byte[] retval = new byte[8];
        int nOffset = 0;
        Protocol.Serialize( _cfsm.m_CallerID, retval, ref nOffset );
        Protocol.Serialize( _cfsm.m_ID, retval, ref nOffset );

        return retval;
    }

    public static System.Object Deserialize(byte[] bytes)
    {
        int nOffset = 0;
        int nCallerID;
        Protocol.Deserialize( out nCallerID, bytes, ref nOffset );
        int nID;
        Protocol.Deserialize( out nID, bytes, ref nOffset );
        ContinueFSM _cfsm = null;
        // A known pair whose caller is this client resolves to the existing instance, so
        // continuing it counts down locally.
        if( ContinueFSMManager.Instance.m_ContinueFSMs.ContainsKey(nCallerID) &&
        ContinueFSMManager.Instance.m_ContinueFSMs[nCallerID].ContainsKey(nID) )
        {
            _cfsm = ContinueFSMManager.Instance.m_ContinueFSMs[nCallerID][nID];
            if( _cfsm.m_CallerID == PhotonNetwork.player.ID )
            {
                return _cfsm;
            }
        }

        // Otherwise a new instance is built for the received pair. Its constructor also registers
        // it under the local player with a fresh ID before the fields below replace that pair, and
        // Add then files it under the received one.
        _cfsm = new ContinueFSM(ContinueFSM.WaitClients.Self);
        _cfsm.m_CallerID = nCallerID;
        _cfsm.m_ID = nID;
        if( nCallerID == PhotonNetwork.player.ID )
        {
            _cfsm.m_IsLocal = true;
        }
        ContinueFSMManager.Instance.Add( _cfsm );

        return _cfsm;
    }
}
