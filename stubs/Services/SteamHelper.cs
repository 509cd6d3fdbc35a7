// Stands in for the game's Steam sign-in wrapper: an auth session ticket is issued on this machine at once, unless a test has set a failure code.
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

        public SteamHelperException(int _code, string _message) : base(_message)
        {
            m_code = _code;
        }
    }

    public static SteamHelper Instance { get; } = new SteamHelper();

    /// <summary>Non-zero: the next ticket request fails with this code (a test's own call).</summary>
    public int m_FailCode;

    public void RequestSteamAuthSessionTicketString(Action<AuthSessionTicketStringResponse> _callback)
    {
        if (m_FailCode != 0)
        {
            int code = m_FailCode;
            m_FailCode = 0;
            throw new SteamHelperException(code, "Auth session ticket request failed");
        }
        _callback(new AuthSessionTicketStringResponse { m_ticket = Guid.NewGuid().ToString("N").ToUpperInvariant() });
    }
}
