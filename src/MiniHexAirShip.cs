using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An airship on the board that carries characters through the air.
/// </summary>
public class MiniHexAirShip : MiniHexInfo
{
    public List<CharacterOverworld> m_CarryingPlayers = new List<CharacterOverworld>();
    public bool m_Landed;

    /// <summary>
    /// Moves the airship over the hex at _bigIndex/_smallIndex; it stays in the air or on land as it was.
    /// </summary>
    public new void PlaceAt(int _bigIndex, int _smallIndex)
    {
        if (m_HexLand != null && m_HexLand.m_AirPOI == this)
        {
            m_HexLand.m_AirPOI = null;
        }
        m_HexLand = FTKHub.Instance.GetHexLand(new HexLandID(_bigIndex, _smallIndex));
        m_HexLand.m_AirPOI = this;
        transform.SetParent(m_HexLand.transform, false);
        transform.localPosition = Vector3.zero;
    }

    public bool IsOnLand()
    {
        return m_Landed;
    }

    public void ForceLand()
    {
        m_Landed = true;
    }
}
