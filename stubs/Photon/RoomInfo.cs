// Stands in for PUN's RoomInfo: a room in the lobby's list, made by another client.
public class RoomInfo
{
    public string Name { get; set; }
    public int PlayerCount { get; set; }
    public byte MaxPlayers { get; set; }
    public ExitGames.Client.Photon.Hashtable CustomProperties { get; set; } = new ExitGames.Client.Photon.Hashtable();
}
