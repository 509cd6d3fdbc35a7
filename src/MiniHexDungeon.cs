/*
 * Reads a dungeon's encounter ID and kind from network instantiation data slots 3 and 4, which
 * come after the base slots, and attaches the art named by the table entry. The cleared flag is
 * set through the SetClear RPC and read through IsDungeonCleared.
 */
using GridEditor;

/// <summary>
/// A dungeon on the board, cleared once its encounters are beaten.
/// </summary>
public class MiniHexDungeon : MiniHexInfo
{
    public enum DungeonType
    {
    }

    public enum Type
    {
        Regular,
        Main_Quest,
    }

    public enum EncounterType
    {
        UnlockedChest,
        LockedChest,
        UnlockedChestMimic,
        LockedChestMimic,
    }

    public enum InstantiationDataDungeon
    {
        DungeonID = InstantiationData.COUNT,
        Type,
        COUNT
    }

    public bool m_Cleared;
    public Type m_Type;
    public FTK_dungeonEncounter.ID m_ID = FTK_dungeonEncounter.ID.None;

    public override void Awake2()
    {
        base.Awake2();
        // The slot is cast directly to the enum, so it has to hold a boxed value of that enum or
        // of its underlying int type.
        m_ID = (FTK_dungeonEncounter.ID)m_PhotonView.instantiationData[(int)InstantiationDataDungeon.DungeonID];
        m_Type = (Type)m_PhotonView.instantiationData[(int)InstantiationDataDungeon.Type];
        // This lookup uses m_ID, so it only works after the ID has been read above.
        AttachGameObject(Instantiate(GetDBEntry().m_ArtAsset));
    }

    public FTK_dungeonEncounter GetDBEntry()
    {
        return FTK_dungeonEncounterDB.GetDB().GetEntry(m_ID);
    }
    public GridEditor.FTK_dungeonMiniEncounter.ID m_CurrentDungeonMiniEncounter = GridEditor.FTK_dungeonMiniEncounter.ID.None;

    public bool IsDungeonCleared()
    {
        return m_Cleared;
    }

    /// <summary>
    /// Runs as an RPC, so every networked copy of the dungeon marks itself cleared.
    /// </summary>
    [PunRPC]
    public void SetClear()
    {
        m_Cleared = true;
    }
}
