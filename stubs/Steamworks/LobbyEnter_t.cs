// Stands in for Steamworks.NET's LobbyEnter_t: the callback that this client entered a lobby.
namespace Steamworks
{
    public struct LobbyEnter_t
    {
        public ulong m_ulSteamIDLobby;
    }
}
