using UnityEngine;

/// <summary>
/// The board's weather: the current global weather, the rain lighting and the blend toward it.
/// </summary>
public class WeatherManager : MonoBehaviour
{
    public enum GlobalWeatherType
    {
        None,
        Chaos,
    }

    public GlobalWeatherType m_CurrentGlobalWeather;
    public TimeOfDayProperties.LightingValues m_DaytimeRainLighting;
    public TimeOfDayProperties.LightingValues m_NighttimeRainLighting;
    public TimeOfDayProperties.LightingValues m_ChaosRainLighting;
    public bool m_IsInTransition;
    public float m_TransitionAlpha;

    [System.NonSerialized]
    public bool m_IsRaining;

    public bool IsItRaining()
    {
        return m_IsRaining;
    }

    public bool IsInTransition()
    {
        return m_IsInTransition;
    }
}
