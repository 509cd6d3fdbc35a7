/*
 * A scene component holding the picked attack target, kept out of serialization.
 */
using UnityEngine;

public class DamageCalculator : MonoBehaviour
{
    [System.NonSerialized]
    public CharacterDummy m_UserPickAttackTarget;
}
