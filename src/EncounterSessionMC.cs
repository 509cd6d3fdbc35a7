/*
 * Master-client encounter state reached through a cached scene lookup: whether to keep the
 * diorama, and the IDs of combatants still alive.
 */
using System.Collections.Generic;

public class EncounterSessionMC : FTKNetworkMC
{
    static EncounterSessionMC gInstance;
    public static EncounterSessionMC Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<EncounterSessionMC>()); } }

    [System.NonSerialized]
    public bool m_DoKeepDiorama;
    [System.NonSerialized]
    public List<FTKPlayerID> m_AllCombtatantsAlive = new List<FTKPlayerID>();
}
