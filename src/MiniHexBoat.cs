/// <summary>
/// A boat on the board that carries the characters in its hex over the sea.
/// </summary>
public class MiniHexBoat : MiniHexInfo
{
    public float m_Health;
    public bool m_Sunk;
    [System.NonSerialized]
    public CharacterOverworld m_Owner;

    /// <summary>
    /// The boat sinks and the character who launched it has lost it.
    /// </summary>
    [PunRPC]
    public void BreakShip()
    {
        m_Sunk = true;
        if (m_Owner != null)
        {
            m_Owner.m_CharacterStats.m_LostBoat = true;
        }
    }
}
