/*
 * Wraps Photon RPC sending for a behaviour: each helper sends through m_PhotonView to its own set
 * of targets, and SyncMember copies one of the object's fields to the other clients by reflection.
 * On the receiving side, SyncMemberRPC writes the sent value into the field of the same name.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// A behaviour whose calls reach the other clients through its object's PhotonView.
/// </summary>
public class FTKNetworkObject : Photon.PunBehaviour
{
    const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public PhotonView m_PhotonView
    {
        get
        {
            PhotonView view = photonView;
            // When the object has no PhotonView, one is added and returned.
            return view != null ? view : gameObject.AddComponent<PhotonView>();
        }
    }

    public bool IsMasterClient => PhotonNetwork.isMasterClient;

    public void RPCAllSelf(string _method, params object[] _args)
    {
        m_PhotonView.RPC(_method, PhotonTargets.All, _args);
    }

    public void RPCAllButSelf(string _method, params object[] _args)
    {
        m_PhotonView.RPC(_method, PhotonTargets.Others, _args);
    }

    public void RPCAllViaServer(string _method, params object[] _args)
    {
        m_PhotonView.RPC(_method, PhotonTargets.AllViaServer, _args);
    }

    public void RPC_Client(string _method, FTKPlayerID _client, params object[] _args)
    {
        // The player is looked up by photon ID; if that client is not in the room, the call is
        // logged and dropped instead of sent.
        PhotonPlayer player = PhotonPlayer.Find(_client.PhotonID);
        if (player == null)
        {
            Debug.LogWarning("RPC_Client " + _method + ": player " + _client.PhotonID + " is not in the room");
            return;
        }
        m_PhotonView.RPC(_method, player, _args);
    }

    public void SyncMember(string _memberName)
    {
        FieldInfo field = GetType().GetField(_memberName, MemberFlags);
        if (field == null)
        {
            Debug.LogError("SyncMember: " + GetType().Name + " has no member " + _memberName);
            return;
        }
        RPCAllButSelf("SyncMemberRPC", _memberName, field.GetValue(this));
    }

    public void SyncMember(object _member)
    {
        foreach (FieldInfo field in GetType().GetFields(MemberFlags))
        {
            // Matching is by reference, so the field found is the first whose current value is
            // this very object; a value-type argument is boxed anew, never matches, and only the
            // error is logged.
            if (ReferenceEquals(field.GetValue(this), _member))
            {
                SyncMember(field.Name);
                return;
            }
        }
        Debug.LogError("SyncMember: the value is not a member of " + GetType().Name);
    }

    [PunRPC]
    public void SyncMemberRPC(string _memberName, object _value)
    {
        GetType().GetField(_memberName, MemberFlags).SetValue(this, _value);
    }
}
