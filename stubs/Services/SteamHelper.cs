// Stands in for the game's Steam sign-in wrapper: an auth session ticket is issued on this machine at once.
using System;

public class SteamHelper
{
    public class AuthSessionTicketStringResponse
    {
        public string m_ticket;
    }

    public class SteamHelperException : Exception
    {
        public int m_code;
    }

    public static SteamHelper Instance { get; } = new SteamHelper();

    public void RequestSteamAuthSessionTicketString(Action<AuthSessionTicketStringResponse> _callback)
    {
        _callback(new AuthSessionTicketStringResponse { m_ticket = Guid.NewGuid().ToString("N").ToUpperInvariant() });
    }
}
