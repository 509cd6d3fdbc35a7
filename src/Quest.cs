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

    public int m_QuestID;
    public object[] m_MessageParams = new object[0];
    public bool m_GeneratedProperly;
    public List<int> m_SubQuestIDs = new List<int>();

    public Quest(HexLand _hexLand, GameStage _stage, List<int> _currentQuests, Reward _reward)
    {
        throw new NotImplementedException();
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
