using UnityEngine;

/// <summary>
/// A weapon's model as a character holds it.
/// </summary>
public class Weapon : MonoBehaviour
{
    public BowStringRenderer m_BowStringRenderer;
}
