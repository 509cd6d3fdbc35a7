// Stands in for PUN's PhotonPlayer: a client in the room; the local one is master.
using System;

public class PhotonPlayer
{
    public PhotonPlayer(bool _isLocal, int _actorID, string _name)
    {
        IsLocal = _isLocal;
        ID = _actorID;
        NickName = _name;
    }

    public int ID { get; internal set; }
    public string NickName { get; set; }
    public bool IsLocal { get; }
    public bool IsMasterClient => IsLocal;

    public static PhotonPlayer Find(int _id)
    {
        return Array.Find(PhotonNetwork.playerList, p => p.ID == _id);
    }
}
