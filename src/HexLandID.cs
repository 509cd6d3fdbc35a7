/*
 * Names a hex by two indices. Serialize and Deserialize pack it for Photon as two ints, big index
 * first. GetHexLand looks the hex up through the hub.
 */
using System;

/// <summary>
/// Names a hex of the board by its land (big) index and its index in that land (small).
/// </summary>
[Serializable]
public class HexLandID
{
    public int m_BigIndex;
    public int m_SmallIndex;

    public HexLandID(int _bigIndex, int _smallIndex)
    {
        m_BigIndex = _bigIndex;
        m_SmallIndex = _smallIndex;
    }

    public static byte[] Serialize(object _id)
    {
        HexLandID id = (HexLandID)_id;
        // Eight bytes is room for two 4-byte ints.
        byte[] bytes = new byte[8];
        int offset = 0;
        ExitGames.Client.Photon.Protocol.Serialize(id.m_BigIndex, bytes, ref offset);
        ExitGames.Client.Photon.Protocol.Serialize(id.m_SmallIndex, bytes, ref offset);
        return bytes;
    }

    public static object Deserialize(byte[] _bytes, ref int _offset)
    {
        int big, small;
        // Reads must follow the write order, big then small; the shared offset moves past both
        // ints for the caller.
        ExitGames.Client.Photon.Protocol.Deserialize(out big, _bytes, ref _offset);
        ExitGames.Client.Photon.Protocol.Deserialize(out small, _bytes, ref _offset);
        return new HexLandID(big, small);
    }

    public HexLand GetHexLand()
    {
        return FTKHub.Instance.GetHexLand(this);
    }
}
