using UnityEngine;

/// <summary>
/// An indoor set: its own ambient light replaces the sun and moon while it is active.
/// </summary>
public class DioramaIndoor : Diorama
{
    public Color m_SkyColor;
    public Color m_EquatorColor;
    public Color m_GroundColor;
    public float m_AmbientIntensity = 1.0f;
}
