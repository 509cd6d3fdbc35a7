// Stands in for Steamworks.NET's SteamMatchmaking: joining a lobby posts its callback; lobby data is what the
// lobby's owner set (a test or host command), and Steam answers an empty string for a missing key.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamMatchmaking
    {
        static readonly Dictionary<(ulong, string), string> s_LobbyData = new Dictionary<(ulong, string), string>();

        public static void JoinLobby(CSteamID _lobby)
        {
            Callback<LobbyEnter_t>.Post(new LobbyEnter_t { m_ulSteamIDLobby = _lobby.m_SteamID });
        }

        public static bool SetLobbyData(CSteamID _lobby, string _key, string _value)
        {
            s_LobbyData[(_lobby.m_SteamID, _key)] = _value;
            return true;
        }

        public static string GetLobbyData(CSteamID _lobby, string _key)
        {
            string value;
            return s_LobbyData.TryGetValue((_lobby.m_SteamID, _key), out value) ? value : string.Empty;
        }

        /// <summary>The platform reports that the user accepted an invite to the lobby (test or host command).</summary>
        public static void InviteAccepted(CSteamID _lobby)
        {
            Callback<GameLobbyJoinRequested_t>.Post(new GameLobbyJoinRequested_t { m_steamIDLobby = _lobby });
        }
    }
}
