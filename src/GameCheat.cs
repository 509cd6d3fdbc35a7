using UnityEngine;

/// <summary>
/// Debug and show settings: the attract screen that starts after a spell without input, and forced night.
/// </summary>
public class GameCheat : MonoBehaviour
{
    static GameCheat gInstance;
    public static GameCheat Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<GameCheat>();
            }
            return gInstance;
        }
    }

    public bool m_IsNight;
    public bool m_DemoMode;
    public float m_AttractorDelay = 120.0f;
    float m_IdleSince;

    /// <summary>
    /// True once the attractor delay has passed since the attract screen was last turned off.
    /// </summary>
    public bool AttractorTimer()
    {
        return Time.time - m_IdleSince >= m_AttractorDelay;
    }

    public void AttractorOn(GameObject _screen)
    {
        _screen.SetActive(true);
    }

    public void AttractorOff(GameObject _screen)
    {
        m_IdleSince = Time.time;
        _screen.SetActive(false);
    }
}
