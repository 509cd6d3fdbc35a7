using UnityEngine;

/// <summary>
/// Marks a part of a location's art that stays hidden on the board and shows in close-up pictures.
/// </summary>
public class HideInOverworld : MonoBehaviour
{
    public GameObject m_HideInOverworld;
}
