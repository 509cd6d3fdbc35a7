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

    public HexLand GetHexLand()
    {
        return FTKHub.Instance.GetHexLand(this);
    }
}
