using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A quest given in a town or by the story: its id, its parts and where it leads.
/// </summary>
public class Quest
{
    public enum Reward
    {
        None,
    }

    static int gNextQuestID;

    public int m_QuestID;
    public object[] m_MessageParams = new object[0];
    public bool m_GeneratedProperly;
    public List<int> m_SubQuestIDs = new List<int>();
    public HexLandID m_Origin;
    public HexLandID m_Destination;
    public Reward m_Reward;
    public GameStage m_Stage;

    /// <summary>
    /// A quest from the given hex to another location on the board, one the town's other quests do not lead to
    /// while there is such a one; it is listed in the game's quest table.
    /// </summary>
    public Quest(HexLand _hexLand, GameStage _stage, List<int> _currentQuests, Reward _reward)
    {
        m_Origin = _hexLand.GetHexLandID();
        m_Stage = _stage;
        m_Reward = _reward;
        List<HexLand> used = new List<HexLand>();
        foreach (int id in _currentQuests)
        {
            used.Add(GameLogic.Instance.m_QuestTable[id].m_Destination.GetHexLand());
        }
        List<HexLand> fresh = new List<HexLand>();
        List<HexLand> all = new List<HexLand>();
        foreach (MiniHexInfo.MiniHexType type in Enum.GetValues(typeof(MiniHexInfo.MiniHexType)))
        {
            foreach (MiniHexInfo poi in GameLogic.Instance.GetPOIList(type))
            {
                if (poi.m_HexLand != _hexLand && !poi.m_Hidden && !all.Contains(poi.m_HexLand))
                {
                    all.Add(poi.m_HexLand);
                    if (!used.Contains(poi.m_HexLand))
                    {
                        fresh.Add(poi.m_HexLand);
                    }
                }
            }
        }
        List<HexLand> choices = fresh.Count > 0 ? fresh : all;
        if (choices.Count == 0)
        {
            return;
        }
        HexLand destination = choices[UnityEngine.Random.Range(0, choices.Count)];
        m_Destination = destination.GetHexLandID();
        m_MessageParams = new object[] { destination.GetPOI().GetPOIDisplayValue() };
        m_QuestID = ++gNextQuestID;
        GameLogic.Instance.m_QuestTable[m_QuestID] = this;
        m_GeneratedProperly = true;
    }

    public bool IsMultiMany()
    {
        return m_SubQuestIDs.Count > 0;
    }

    public Vector3 GetCurrentDestinationLocation()
    {
        return m_Destination.GetHexLand().transform.position;
    }
}
