using UnityEngine;

/// <summary>
/// The encounter menu's slot roll panel.
/// </summary>
public class uiEncounterSlots : MonoBehaviour
{
}
