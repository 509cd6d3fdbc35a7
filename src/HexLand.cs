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
        Land,
        Mountain,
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
    public bool m_IsRevealed;
    [NonSerialized]
    public bool m_KrakenImmune;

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
        return m_Type == Type.Sea;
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
        return !IsWater() && m_Neighbors.Exists(n => n.IsWater());
    }

    public bool HasVacantWaterNeighbor()
    {
        return m_Neighbors.Exists(n => n.IsWater() && n.m_POI == null && n.m_PlayersInHex.Count == 0);
    }

    public bool CanTravel()
    {
        return m_Type != Type.Mountain;
    }

    /// <summary>
    /// The nearest land hex, this one's neighbours first, with no point of interest and nobody on it.
    /// </summary>
    public HexLand GetNearEmpty()
    {
        List<HexLand> seen = new List<HexLand> { this };
        for (int i = 0; i < seen.Count; ++i)
        {
            foreach (HexLand n in seen[i].m_Neighbors)
            {
                if (seen.Contains(n))
                {
                    continue;
                }
                if (!n.IsWater() && n.CanTravel() && n.GetPOI() == null && n.m_PlayersInHex.Count == 0)
                {
                    return n;
                }
                seen.Add(n);
            }
        }
        return null;
    }

    /// <summary>
    /// A neighbouring land hex at random that can be walked onto and holds no point of interest; with none, this hex.
    /// </summary>
    public HexLand GetRandomFleeHex()
    {
        List<HexLand> options = m_Neighbors.FindAll(n => !n.IsWater() && n.CanTravel() && n.GetPOI() == null);
        return options.Count > 0 ? options[UnityEngine.Random.Range(0, options.Count)] : this;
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
        return FTKHub.Localized<Google2u.TextMisc>("STR_realm" + GetRealm());
    }
}
