/*
 * A scene singleton, found on first use and then cached, that holds the movement FSM and exposes
 * two path calls.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    static Movement gInstance;
    public static Movement Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<Movement>()); } }

    public PlayMakerFSM m_MovementFSM;

    public void StopTracking()
    {
    }

    public void ClearAllPaths()
    {
    }
}
