// Stands in for Steamworks.NET's SteamMatchmaking: lobbies and their data are kept on this machine.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamMatchmaking
    {
        static readonly Dictionary<ulong, Dictionary<string, string>> s_LobbyData = new Dictionary<ulong, Dictionary<string, string>>();

        public static void JoinLobby(CSteamID _lobby)
        {
            Callback<LobbyEnter_t>.Post(new LobbyEnter_t { m_ulSteamIDLobby = _lobby.m_SteamID });
        }

        public static string GetLobbyData(CSteamID _lobby, string _key)
        {
            return s_LobbyData.TryGetValue(_lobby.m_SteamID, out Dictionary<string, string> data) && data.TryGetValue(_key, out string value) ? value : string.Empty;
        }

        public static bool SetLobbyData(CSteamID _lobby, string _key, string _value)
        {
            if (!s_LobbyData.TryGetValue(_lobby.m_SteamID, out Dictionary<string, string> data))
            {
                data = s_LobbyData[_lobby.m_SteamID] = new Dictionary<string, string>();
            }
            data[_key] = _value;
            return true;
        }
    }
}
