/*
 * Gives access to the scene's camera-cut manager, found on first access. Stopping a cut halts
 * every coroutine this component is running.
 */
using UnityEngine;

public class CameraCutManager : MonoBehaviour
{
    static CameraCutManager gInstance;
    public static CameraCutManager Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<CameraCutManager>();
            }
            return gInstance;
        }
    }

    public void ForceStopCameraCut()
    {
        StopAllCoroutines();
    }
}
