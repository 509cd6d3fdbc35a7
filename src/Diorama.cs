using UnityEngine;

/// <summary>
/// A staged set (the title, an encounter) lit at its own time of day.
/// </summary>
public class Diorama : MonoBehaviour
{
    public TimeOfDayProperties.TimeOfDay m_PreviewTimeOfDay = TimeOfDayProperties.TimeOfDay.MidDay;

    public void PreviewLighting()
    {
        FTKHub.Instance.m_TimeOfDayProperties.PreviewSetTimeOfDay(m_PreviewTimeOfDay);
    }
}
