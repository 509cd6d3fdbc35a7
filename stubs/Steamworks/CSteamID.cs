// Stands in for Steamworks.NET's CSteamID: a Steam account or lobby id.
namespace Steamworks
{
    public struct CSteamID
    {
        public ulong m_SteamID;

        public CSteamID(ulong _id)
        {
            m_SteamID = _id;
        }
    }
}
