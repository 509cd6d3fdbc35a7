/*
 * Lazily finds and caches the scene's options menu, and holds a pause flag that other code sets
 * and reads.
 */
using UnityEngine;

public class uiOptionsMenu : MonoBehaviour
{
    static uiOptionsMenu gInstance;
    public static uiOptionsMenu Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<uiOptionsMenu>();
            }
            return gInstance;
        }
    }

    public bool IsPaused { get; set; }
}
