/*
 * Builds a mini encounter from its network instantiation data: the table ID, and whether it starts
 * known, which sets whether it starts hidden. Its art is taken from the table entry, and types
 * marked once per session are registered with the encounter manager.
 */
using GridEditor;

/// <summary>
/// A small encounter on the board, described by its design table entry.
/// </summary>
public class MiniEncounter : MiniHexInfo
{
    public enum InstantiationDataMiniEncounter
    {
        /// <summary>
        /// These slots continue after the base InstantiationData slots, so Type is at index 3 and
        /// Known at index 4.
        /// </summary>
        Type = InstantiationData.COUNT,
        Known,
        COUNT
    }

    [FTKSerialize]
    public FTK_miniEncounter.ID m_Type = FTK_miniEncounter.ID.None;

    [FTKSerialize]
    public bool m_HasBeenConsumed;

    [FTKSerialize]
    public bool m_Known;

    public override void Awake2()
    {
        base.Awake2();
        m_Type = (FTK_miniEncounter.ID)(int)m_PhotonView.instantiationData[(int)InstantiationDataMiniEncounter.Type];
        m_Known = (bool)m_PhotonView.instantiationData[(int)InstantiationDataMiniEncounter.Known];
        m_Hidden = !m_Known;
        // The table entry is looked up from m_Type, so the type must be read before the art is
        // attached.
        AttachGameObject(Instantiate(GetDBEntry().m_ArtAsset));
        if (GetDBEntry().m_OncePerSession)
        {
            GameLogic.Instance.m_MiniEncounterManager.AddToOncePerSession(m_Type);
        }
    }

    public override string GetIDString()
    {
        return m_Type.ToString();
    }

    /// <summary>
    /// Keeps m_Hidden the inverse of m_Known, the same pairing that Awake2 sets up.
    /// </summary>
    public void SetAsKnown()
    {
        m_Known = true;
        m_Hidden = false;
    }

    public FTK_miniEncounter GetDBEntry()
    {
        return FTK_miniEncounterDB.GetDB().GetEntry(m_Type);
    }
}
