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

    public enum SelectType
    {
        All,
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
    [NonSerialized]
    public bool m_KrakenImmune;
    [NonSerialized]
    public bool m_Revealed;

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

    public bool IsShore()
    {
        throw new NotImplementedException();
    }

    public bool HasVacantWaterNeighbor()
    {
        return m_Neighbors.Exists(n => n.IsWater() && n.m_POI == null && n.m_PlayersInHex.Count == 0);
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

    /// <summary>
    /// This hex and every hex within the radius, nearest first.
    /// </summary>
    public void GetRange(int _radius, SelectType _select, List<HexLand> _list)
    {
        List<HexLand> ring = new List<HexLand> { this };
        _list.Add(this);
        for (int r = 0; r < _radius; ++r)
        {
            List<HexLand> next = new List<HexLand>();
            foreach (HexLand hex in ring)
            {
                foreach (HexLand n in hex.m_Neighbors)
                {
                    if (!_list.Contains(n))
                    {
                        _list.Add(n);
                        next.Add(n);
                    }
                }
            }
            ring = next;
        }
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
