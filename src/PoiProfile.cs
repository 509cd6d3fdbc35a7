using UnityEngine;

/// <summary>
/// What the hex status panel shows for a point of interest.
/// </summary>
public class PoiProfile
{
    public string m_Title;
    public string m_Effect;
    public Color m_EffectColor;
    public bool m_StateLocked;
    public bool m_StateCleared;
    public bool m_StateActive;
    public Color m_TitleColor;
}
