// Stands in for PUN's PhotonMessageInfo: who sent a message; here always this machine's one client.
public struct PhotonMessageInfo
{
    public readonly PhotonPlayer sender;

    public PhotonMessageInfo(PhotonPlayer _sender)
    {
        sender = _sender;
    }
}
