/// <summary>
/// An enemy camp on the board, on land or at sea.
/// </summary>
public class MiniHexEnemyCamp : MiniHexEnemy
{
    public bool m_IsBoat;

    public bool IsBoat()
    {
        return m_IsBoat;
    }
}
