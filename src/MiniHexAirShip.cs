using System;
using System.Collections.Generic;

/// <summary>
/// An airship on the board that carries characters through the air.
/// </summary>
public class MiniHexAirShip : MiniHexInfo
{
    public List<CharacterOverworld> m_CarryingPlayers = new List<CharacterOverworld>();

    public void PlaceAt(int _bigIndex, int _smallIndex)
    {
    }

    public bool IsOnLand()
    {
        throw new NotImplementedException();
    }

    public void ForceLand()
    {
    }
}
