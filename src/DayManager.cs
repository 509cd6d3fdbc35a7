/*
 * Scene component with a time-lapse movie switch and a round time defaulting to 1.0.
 */
using UnityEngine;

public class DayManager : MonoBehaviour
{
    public bool m_IsTimeLapseMovie;
    public float m_TimeLapseRoundTime = 1.0f;
}
