// Stands in for Steamworks.NET's SteamMatchmaking: joining a lobby posts its callback; no lobby data exists on this machine.
namespace Steamworks
{
    public static class SteamMatchmaking
    {
        public static void JoinLobby(CSteamID _lobby)
        {
            Callback<LobbyEnter_t>.Post(new LobbyEnter_t { m_ulSteamIDLobby = _lobby.m_SteamID });
        }

        /// <summary>No lobby holds data on this machine: Steam answers an empty string for a missing key.</summary>
        public static string GetLobbyData(CSteamID _lobby, string _key)
        {
            return string.Empty;
        }
    }
}
