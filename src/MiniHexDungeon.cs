/// <summary>
/// A dungeon on the board, cleared once its encounters are beaten.
/// </summary>
public class MiniHexDungeon : MiniHexInfo
{
    public enum DungeonType
    {
    }

    public enum EncounterType
    {
        UnlockedChest,
        LockedChest,
        UnlockedChestMimic,
        LockedChestMimic,
    }

    public bool m_Cleared;
    public GridEditor.FTK_dungeonMiniEncounter.ID m_CurrentDungeonMiniEncounter = GridEditor.FTK_dungeonMiniEncounter.ID.None;

    public bool IsDungeonCleared()
    {
        return m_Cleared;
    }

    [PunRPC]
    public void SetClear()
    {
        m_Cleared = true;
    }
}
