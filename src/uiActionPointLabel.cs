/*
 * An action point label, found on first use as the scene's single instance and cached. Hide
 * deactivates its object.
 */
using UnityEngine;

public class uiActionPointLabel : MonoBehaviour
{
    static uiActionPointLabel gInstance;
    public static uiActionPointLabel Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiActionPointLabel>()); } }

    public void Show(CharacterOverworld _cow)
    {
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
