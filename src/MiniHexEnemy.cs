using GridEditor;

/// <summary>
/// An enemy standing on the board, described by its combat table entry.
/// </summary>
public class MiniHexEnemy : MiniHexInfo
{
    public string m_EnemyType;
    public FTK_enemyCombat m_EnemyCombat;
}
