/*
 * Carries only a runtime flag, m_HasSlotRolled, which Unity does not serialize.
 */
using UnityEngine;

public class uiMovementSlots : MonoBehaviour
{
    [System.NonSerialized]
    public bool m_HasSlotRolled;
}
