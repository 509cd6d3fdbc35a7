/// <summary>
/// One player: the turn index of the character and the photon id of the client that plays it.
/// </summary>
[System.Serializable]
public struct FTKPlayerID : System.IEquatable<FTKPlayerID>
{
    /// <summary>
    /// Null and DefaultEnemy differ only in turn index, -1 against -2; both carry photon ID -1.
    /// </summary>
    public static readonly FTKPlayerID Null = new FTKPlayerID(-1, -1);
    public static readonly FTKPlayerID DefaultEnemy = new FTKPlayerID(-2, -1);

    public int m_TurnIndex;
    public int m_PhotonID;

    public FTKPlayerID(int _turnIndex, int _photonID)
    {
        m_TurnIndex = _turnIndex;
        m_PhotonID = _photonID;
    }

    public int TurnIndex => m_TurnIndex;
    public int PhotonID => m_PhotonID;

    public static byte[] Serialize(object _id)
    {
        FTKPlayerID id = (FTKPlayerID)_id;
        // Each of the two ints takes four bytes, so the buffer is exactly eight long and the
        // offset advances 0, 4, 8.
        byte[] bytes = new byte[8];
        int offset = 0;
        ExitGames.Client.Photon.Protocol.Serialize(id.m_TurnIndex, bytes, ref offset);
        ExitGames.Client.Photon.Protocol.Serialize(id.m_PhotonID, bytes, ref offset);
        return bytes;
    }

    /// <summary>
    /// Reads in the same order Serialize writes, advancing the caller's offset by eight.
    /// </summary>
    public static object Deserialize(byte[] _bytes, ref int _offset)
    {
        int turnIndex, photonID;
        ExitGames.Client.Photon.Protocol.Deserialize(out turnIndex, _bytes, ref _offset);
        ExitGames.Client.Photon.Protocol.Deserialize(out photonID, _bytes, ref _offset);
        return new FTKPlayerID(turnIndex, photonID);
    }

    public CharacterOverworld GetCow()
    {
        return FTKHub.Instance.GetCharacterOverworldByFID(this);
    }

    public bool Equals(FTKPlayerID _other)
    {
        return m_TurnIndex == _other.m_TurnIndex && m_PhotonID == _other.m_PhotonID;
    }

    public override bool Equals(object _obj)
    {
        return _obj is FTKPlayerID other && Equals(other);
    }

    public override int GetHashCode()
    {
        // Multiplying by 397 spreads the turn index before the XOR, e.g. (1, 5) hashes to 397 ^ 5
        // = 392.
        return m_TurnIndex * 397 ^ m_PhotonID;
    }

    /// <summary>
    /// Equality compares both fields, so the same turn index on another client is a different
    /// player.
    /// </summary>
    public static bool operator ==(FTKPlayerID _a, FTKPlayerID _b)
    {
        return _a.Equals(_b);
    }

    public static bool operator !=(FTKPlayerID _a, FTKPlayerID _b)
    {
        return !_a.Equals(_b);
    }
}
