using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One hex of the board: its place, its kind, the point of interest on it and the characters standing on it.
/// </summary>
public class HexLand : MonoBehaviour
{
    public enum Type
    {
        Sea,
    }

    public int m_ParentIndex;
    public int m_Index;
    public Type m_Type;
    public HexInfo m_HexInfo;
    public MiniHexInfo m_POI;
    public MiniHexAirShip m_AirPOI;
    public List<CharacterOverworld> m_PlayersInHex = new List<CharacterOverworld>();
    [NonSerialized]
    public List<HexLand> m_Neighbors = new List<HexLand>();
    public bool m_IsRevealed;

    public MiniHexInfo GetPOI()
    {
        return m_POI;
    }

    public HexLandID GetHexLandID()
    {
        return new HexLandID(m_ParentIndex, m_Index);
    }

    public bool IsWater()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Water at the board's edge: a water hex with fewer than six neighbours.
    /// </summary>
    public bool IsEdgeWater()
    {
        return IsWater() && m_Neighbors.Count < 6;
    }

    public bool IsShore()
    {
        throw new NotImplementedException();
    }

    public bool HasVacantWaterNeighbor()
    {
        throw new NotImplementedException();
    }

    public bool CanTravel()
    {
        throw new NotImplementedException();
    }

    public HexLand GetNearEmpty()
    {
        throw new NotImplementedException();
    }

    public HexLand GetRandomFleeHex()
    {
        throw new NotImplementedException();
    }

    public GridEditor.FTK_realm.ID GetRealm()
    {
        return m_HexInfo.m_Realm;
    }

    public string GetRealmDisplayValue()
    {
        throw new NotImplementedException();
    }
}
