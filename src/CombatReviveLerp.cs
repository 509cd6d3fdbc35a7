public class CombatReviveLerp
{
    CharacterDummy m_Dummy;

    public CombatReviveLerp(CharacterDummy _dummy)
    {
        m_Dummy = _dummy;
    }

    public int Lerp(float _alpha)
    {
        throw new System.NotImplementedException();
    }

    public int Done()
    {
        throw new System.NotImplementedException();
    }
}
