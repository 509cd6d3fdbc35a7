/*
 * Finds the scene's OverlayCamera on first use and caches it; it has no other members.
 */
using UnityEngine;

public class OverlayCamera : MonoBehaviour
{
    static OverlayCamera gInstance;
    public static OverlayCamera Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<OverlayCamera>()); } }
}
