// Stands in for PUN's Room: the room this machine's client made.
public class Room
{
    public Room(string _name, RoomOptions _options)
    {
        Name = _name;
        open = _options.IsOpen;
        visible = _options.IsVisible;
        MaxPlayers = _options.MaxPlayers;
        CustomProperties = _options.CustomRoomProperties ?? new ExitGames.Client.Photon.Hashtable();
    }

    public string Name { get; }
    public bool open { get; set; }
    public bool visible { get; set; }
    public int MaxPlayers { get; }
    public ExitGames.Client.Photon.Hashtable CustomProperties { get; }
}
