// Stands in for the game's Discord rich presence client: it only remembers what it was last told to show.
public class DiscordController
{
    public static DiscordController Instance { get; } = new DiscordController();

    public bool m_InParty;
    public int m_InviteUpdates;

    public void UpdatePresence(bool _inParty = false)
    {
        m_InParty = _inParty;
    }

    public void UpdateInvite()
    {
        m_InviteUpdates++;
    }
}
