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
        Rain,
    }

    public GlobalWeatherType m_CurrentGlobalWeather;
    public TimeOfDayProperties.LightingValues m_DaytimeRainLighting;
    public TimeOfDayProperties.LightingValues m_NighttimeRainLighting;
    public TimeOfDayProperties.LightingValues m_ChaosRainLighting;
    public bool m_IsInTransition;
    public float m_TransitionAlpha;

    /// <summary>
    /// Rain and the chaos storm both count as rain.
    /// </summary>
    public bool IsItRaining()
    {
        return m_CurrentGlobalWeather != GlobalWeatherType.None;
    }

    public bool IsInTransition()
    {
        return m_IsInTransition;
    }
}
