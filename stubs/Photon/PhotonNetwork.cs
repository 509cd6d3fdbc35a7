// Stands in for PUN's PhotonNetwork: one client on this machine, no server; it is master of the rooms it makes.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PhotonNetwork
{
    static readonly PhotonPlayer s_Player = new PhotonPlayer(true, -1, string.Empty);
    static readonly List<PhotonPlayer> s_Players = new List<PhotonPlayer> { s_Player };
    static readonly Queue<Action> s_Pending = new Queue<Action>();
    static int s_NextActorID = 1;

    static bool s_OfflineMode;

    /// <summary>As in PUN, offline mode counts as connected at once; rooms are then made on this machine only.</summary>
    public static bool offlineMode
    {
        get { return s_OfflineMode; }
        set
        {
            s_OfflineMode = value;
            connectionState = value ? ConnectionState.Connected : ConnectionState.Disconnected;
        }
    }

    public static AuthenticationValues AuthValues;
    public static ConnectionState connectionState { get; private set; } = ConnectionState.Disconnected;
    public static Room room { get; private set; }
    public static PhotonPlayer player => s_Player;
    public static PhotonPlayer[] playerList => s_Players.ToArray();
    public static PhotonPlayer[] otherPlayers => s_Players.FindAll(p => !p.IsLocal).ToArray();
    public static bool isMasterClient => true;

    public static bool ConnectToRegion(CloudRegionCode _region, string _gameVersion)
    {
        return _region != CloudRegionCode.none && Connect();
    }

    public static bool ConnectToBestCloudServer(string _gameVersion)
    {
        return Connect();
    }

    static bool Connect()
    {
        if (connectionState != ConnectionState.Disconnected)
        {
            Debug.LogWarning("Connect() only works when disconnected. Current state: " + connectionState);
            return false;
        }
        connectionState = ConnectionState.Connecting;
        Defer(() =>
        {
            connectionState = ConnectionState.Connected;
            Callback(b => b.OnJoinedLobby());
        });
        return true;
    }

    /// <summary>Leaves at once; the callbacks follow on the next frame.</summary>
    public static void Disconnect()
    {
        if (connectionState == ConnectionState.Disconnected)
        {
            return;
        }
        bool wasInRoom = room != null;
        LeaveRoom();
        s_OfflineMode = false;
        connectionState = ConnectionState.Disconnected;
        Defer(() =>
        {
            if (wasInRoom)
            {
                Callback(b => b.OnLeftRoom());
            }
            Callback(b => b.OnDisconnectedFromPhoton());
        });
    }

    static void LeaveRoom()
    {
        room = null;
        s_Players.RemoveAll(p => !p.IsLocal);
        s_Player.ID = -1;
        s_NextActorID = 1;
    }

    static bool ReadyForRoom(string _operation)
    {
        if (connectionState == ConnectionState.Connected && room == null)
        {
            return true;
        }
        Debug.LogError(_operation + " failed. Client is not on Master Server or not yet ready to call operations.");
        return false;
    }

    public static bool CreateRoom(string _roomName, RoomOptions _options = null)
    {
        if (!ReadyForRoom("CreateRoom"))
        {
            return false;
        }
        Defer(() =>
        {
            room = new Room(string.IsNullOrEmpty(_roomName) ? Guid.NewGuid().ToString() : _roomName, _options ?? new RoomOptions());
            s_Player.ID = s_NextActorID++;
            Callback(b => b.OnJoinedRoom());
        });
        return true;
    }

    public static bool JoinRoom(string _roomName)
    {
        if (!ReadyForRoom("JoinRoom"))
        {
            return false;
        }
        Raise(b => b.OnPhotonJoinRoomFailed(new object[] { (short)32758, "Game does not exist" }));
        return true;
    }

    public static bool CloseConnection(PhotonPlayer _player)
    {
        if (_player == null || _player.ID == s_Player.ID)
        {
            Debug.LogError("CloseConnection: no remote player given.");
            return false;
        }
        RemotePlayerLeft(_player.ID);
        return true;
    }

    /// <summary>The server reports that a remote client entered the room (test or host command).</summary>
    public static void RemotePlayerJoined(string _nickName)
    {
        Defer(() =>
        {
            if (room == null || !room.open || (room.MaxPlayers > 0 && s_Players.Count >= room.MaxPlayers))
            {
                Debug.LogWarning(_nickName + " cannot join: no open room with a free place.");
                return;
            }
            PhotonPlayer joined = new PhotonPlayer(false, s_NextActorID++, _nickName);
            s_Players.Add(joined);
            Debug.Log("Player " + joined.ID + " (" + _nickName + ") joined room " + room.Name);
            Callback(b => b.OnPhotonPlayerConnected(joined));
        });
    }

    /// <summary>The server reports that a remote client left the room (test or host command).</summary>
    public static void RemotePlayerLeft(int _playerID)
    {
        Defer(() =>
        {
            PhotonPlayer left = PhotonPlayer.Find(_playerID);
            if (left == null || left.IsLocal)
            {
                Debug.LogWarning("No remote player " + _playerID + " in the room.");
                return;
            }
            s_Players.Remove(left);
            Debug.Log("Player " + left.ID + " (" + left.NickName + ") left the room");
            Callback(b => b.OnPhotonPlayerDisconnected(left));
        });
    }

    public static GameObject Instantiate(string _prefabName, Vector3 _position, Quaternion _rotation, byte _group, object[] _data)
    {
        if (room == null)
        {
            Debug.LogError("Failed to Instantiate prefab: " + _prefabName + ". Client should be in a room.");
            return null;
        }
        GameObject prefab = Resources.Load<GameObject>(_prefabName);
        if (prefab == null || prefab.GetComponent<PhotonView>() == null)
        {
            Debug.LogError("Failed to Instantiate prefab: " + _prefabName + ". It is not in Resources or has no PhotonView.");
            return null;
        }
        GameObject go = UnityEngine.Object.Instantiate(prefab, _position, _rotation);
        go.GetComponent<PhotonView>().instantiationData = _data;
        foreach (Photon.PunBehaviour behaviour in go.GetComponents<Photon.PunBehaviour>())
        {
            behaviour.OnPhotonInstantiate(new PhotonMessageInfo(player));
        }
        return go;
    }

    public static GameObject InstantiateSceneObject(string _prefabName, Vector3 _position, Quaternion _rotation, byte _group, object[] _data)
    {
        return Instantiate(_prefabName, _position, _rotation, _group, _data);
    }

    internal static void Defer(Action _action)
    {
        EngineLoop.frameUpdate -= Dispatch;
        EngineLoop.frameUpdate += Dispatch;
        s_Pending.Enqueue(_action);
    }

    static void Dispatch()
    {
        for (int n = s_Pending.Count; n > 0; --n)
        {
            s_Pending.Dequeue()();
        }
    }

    static void Raise(Action<Photon.PunBehaviour> _callback)
    {
        Defer(() => Callback(_callback));
    }

    static void Callback(Action<Photon.PunBehaviour> _callback)
    {
        foreach (Photon.PunBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<Photon.PunBehaviour>())
        {
            _callback(behaviour);
        }
    }
}
