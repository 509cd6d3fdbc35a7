/// <summary>
/// One player: the turn index of the character and the photon id of the client that plays it.
/// </summary>
[System.Serializable]
public struct FTKPlayerID : System.IEquatable<FTKPlayerID>
{
    public static readonly FTKPlayerID Null = new FTKPlayerID(-1, -1);

    public int m_TurnIndex;
    public int m_PhotonID;

    public FTKPlayerID(int _turnIndex, int _photonID)
    {
        m_TurnIndex = _turnIndex;
        m_PhotonID = _photonID;
    }

    public int TurnIndex => m_TurnIndex;
    public int PhotonID => m_PhotonID;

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
        return m_TurnIndex * 397 ^ m_PhotonID;
    }

    public static bool operator ==(FTKPlayerID _a, FTKPlayerID _b)
    {
        return _a.Equals(_b);
    }

    public static bool operator !=(FTKPlayerID _a, FTKPlayerID _b)
    {
        return !_a.Equals(_b);
    }
}
