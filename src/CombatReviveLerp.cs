using UnityEngine;

/// <summary>
/// Brings a revived fighter's body back from where it fell to its place on the dummy while the revive plays.
/// </summary>
public class CombatReviveLerp
{
    CharacterDummy m_Dummy;
    Vector3 m_FallenPos;
    Quaternion m_FallenRot;

    public CombatReviveLerp(CharacterDummy _dummy)
    {
        m_Dummy = _dummy;
        m_FallenPos = m_Dummy.m_EventListener.transform.localPosition;
        m_FallenRot = m_Dummy.m_EventListener.transform.localRotation;
    }

    public int Lerp(float _alpha)
    {
        Transform body = m_Dummy.m_EventListener.transform;
        body.localPosition = Vector3.Lerp(m_FallenPos, Vector3.zero, _alpha);
        body.localRotation = Quaternion.Lerp(m_FallenRot, Quaternion.identity, _alpha);
        return 0;
    }

    public int Done()
    {
        return Lerp(1.0f);
    }
}
