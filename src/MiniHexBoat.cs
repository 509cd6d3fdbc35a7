/// <summary>
/// A boat on the board that carries the characters in its hex over the sea.
/// </summary>
public class MiniHexBoat : MiniHexInfo
{
    public float m_Health;
    public bool m_Sunk;

    [PunRPC]
    public void BreakShip()
    {
        m_Sunk = true;
    }
}
