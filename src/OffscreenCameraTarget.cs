using UnityEngine;

//Secondary Camera for Art Preview. Per-camera offsets used to look at the target unit from some distance.
public class OffscreenCameraTarget : MonoBehaviour
{
    /// <summary>
    /// Defaults put the unit 7.51 units ahead and 1.3 units below, turned 180 degrees to face the
    /// camera.
    /// </summary>
    public Vector3 m_Offset = new Vector3(0.0f, -1.3f, 7.51f);
    public Vector3 m_Rotate = new Vector3(0.0f, 180.0f, 0.0f);
}
