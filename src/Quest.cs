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

    public enum Type
    {
        Visit,
        Bounty,
        Delivery,
        MiniEncounter,
        Dungeon,
        Multi,
        MultiSequential,
        MultiMainDungeons,
        RandomPickOne,
        RandomPickOneSideQuest,
    }

    public enum VisitType
    {
        None,
        RealmMiniEncounter,
    }

    public enum DeliveryType
    {
        None,
    }

    public int m_QuestID;
    public object[] m_MessageParams = new object[0];
    public bool m_GeneratedProperly;
    public List<int> m_SubQuestIDs = new List<int>();
    public int m_MasterQuestID;
    public StoryQuest m_StoryQuest;

    /// <summary>
    /// The quest of a story quest, entered in the game's quest table under the next free id, and one
    /// for each of its sub-quests with this one as their master.
    /// </summary>
    public Quest(StoryQuest _storyQuest, int _masterQuestID)
    {
        m_StoryQuest = _storyQuest;
        m_MasterQuestID = _masterQuestID;
        m_QuestID = GameLogic.Instance.m_QuestTable.Count + 1;
        GameLogic.Instance.m_QuestTable[m_QuestID] = this;
        _storyQuest.m_Quest = this;
        foreach (StoryQuest sub in _storyQuest.m_SubQuests.Values)
        {
            m_SubQuestIDs.Add(new Quest(sub, m_QuestID).m_QuestID);
        }
    }

    public HexLandID m_Destination;
    public GameStage m_Stage;

    /// <summary>
    /// A quest from the given hex to another location on the board, one the town's other quests do not lead to
    /// while there is such a one; it is listed in the game's quest table.
    /// </summary>
    public Quest(HexLand _hexLand, GameStage _stage, List<int> _currentQuests, Reward _reward)
    {
        m_Stage = _stage;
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
        m_QuestID = GameLogic.Instance.m_QuestTable.Count + 1;
        GameLogic.Instance.m_QuestTable[m_QuestID] = this;
        m_GeneratedProperly = true;
    }

    public bool IsStoryQuest()
    {
        return m_StoryQuest != null;
    }

    public StoryQuest GetStoryQuest()
    {
        return m_StoryQuest;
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
