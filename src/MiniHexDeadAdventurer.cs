using GridEditor;

/// <summary>
/// The remains of an adventurer lying on a hex; which one is drawn from the dead adventurers fitting the hex.
/// </summary>
public class MiniHexDeadAdventurer : MiniHexInfo
{
    [FTKSerialize]
    public FTK_deadAdventurer.ID m_ID = FTK_deadAdventurer.ID.None;

    public override void Awake2()
    {
        base.Awake2();
        FTK_deadAdventurer.SpawnOption spawn = m_HexLand.IsWater() ? FTK_deadAdventurer.SpawnOption.Ocean : FTK_deadAdventurer.SpawnOption.Natural;
        m_ID = GameLogic.Instance.m_MiscManager.GetDeadAdventurer(spawn, GameFlow.Instance.m_Random);
        AttachGameObject(Instantiate(GetDBEntry().m_ArtAsset));
    }

    public FTK_deadAdventurer GetDBEntry()
    {
        return FTK_deadAdventurerDB.Get(m_ID);
    }
}
