using System;
using UnityEngine;

/// <summary>
/// A countdown on the game clock: Update tells when it has run out.
/// </summary>
[Serializable]
public class FTKTimer
{
    public float m_Duration = 5.0f;
    float m_End;

    public void StartCountdown()
    {
        m_End = Time.time + m_Duration;
    }

    public bool Update()
    {
        return Time.time >= m_End;
    }
}
