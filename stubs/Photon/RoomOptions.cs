// Stands in for PUN's RoomOptions.
public class RoomOptions
{
    public byte MaxPlayers { get; set; }
    public bool IsVisible { get; set; } = true;
    public bool IsOpen { get; set; } = true;
    public bool CleanupCacheOnLeave { get; set; } = true;
    public ExitGames.Client.Photon.Hashtable CustomRoomProperties { get; set; }
    public string[] CustomRoomPropertiesForLobby { get; set; }
}
