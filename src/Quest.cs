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

    public Quest(HexLand _hexLand, GameStage _stage, List<int> _currentQuests, Reward _reward)
    {
        throw new NotImplementedException();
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
        throw new NotImplementedException();
    }

    public Vector3 GetCurrentDestinationLocation()
    {
        throw new NotImplementedException();
    }
}
