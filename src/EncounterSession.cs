/*
 * Per-client encounter state reached through a cached scene lookup: whether the dungeon is
 * turnless, and a map from each player ID to its combat dummy.
 */
using System.Collections.Generic;
using UnityEngine;

public class EncounterSession : FTKNetworkNonMC
{
    static EncounterSession gInstance;
    public static EncounterSession Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<EncounterSession>()); } }

    [System.NonSerialized]
    public bool m_IsTurnlessDungeon;
    [System.NonSerialized]
    public Dictionary<FTKPlayerID, CharacterDummy> m_PlayerDummies = new Dictionary<FTKPlayerID, CharacterDummy>();
}
