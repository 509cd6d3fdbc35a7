using System.Collections.Generic;

/// <summary>
/// A network behaviour run by the master client, which gathers the other clients' ready signals.
/// </summary>
public class FTKNetworkMC : FTKNetworkObject
{
    public Dictionary<string, int> m_ClientsReady = new Dictionary<string, int>();
    private Dictionary<string, System.Action> m_RPCCompleteWaits = new Dictionary<string, System.Action>();

    public void RPC(string _method, params object[] _args)
    {
        m_PhotonView.RPC(_method, PhotonTargets.MasterClient, _args);
    }

    public void ClientsReadyReset(string _syncID)
    {
        m_ClientsReady[_syncID] = 0;
    }

    public void ClientReady(string _syncID)
    {
        RPC("ClientReadyRPC", _syncID);
    }

    /// <summary>
    /// Asks every client to answer once the RPCs sent before this have run; the last answer calls
    /// _complete. A later wait with the same id replaces the earlier one.
    /// </summary>
    public void WaitForClientRPCComplete(string _syncID, System.Action _complete)
    {
        ClientsReadyReset(_syncID);
        m_RPCCompleteWaits[_syncID] = _complete;
        RPCAllViaServer("RPCCompleteRequestRPC", _syncID);
    }

    [PunRPC]
    public void RPCCompleteRequestRPC(string _syncID)
    {
        ClientReady(_syncID);
    }

    [PunRPC]
    public void ClientReadyRPC(string _syncID)
    {
        m_ClientsReady.TryGetValue(_syncID, out int count);
        m_ClientsReady[_syncID] = ++count;
        if (count >= PhotonNetwork.playerList.Length && m_RPCCompleteWaits.TryGetValue(_syncID, out System.Action complete))
        {
            m_RPCCompleteWaits.Remove(_syncID);
            complete();
        }
    }
}
