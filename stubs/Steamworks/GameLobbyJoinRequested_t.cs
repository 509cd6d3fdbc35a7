// Stands in for Steamworks.NET's GameLobbyJoinRequested_t: the callback that the user accepted a lobby invite.
namespace Steamworks
{
    public struct GameLobbyJoinRequested_t
    {
        public CSteamID m_steamIDLobby;
    }
}
