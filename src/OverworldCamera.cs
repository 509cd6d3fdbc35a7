using UnityEngine;

public class OverworldCamera : MonoBehaviour
{
    [System.Serializable]
    public class RtsCamera
    {
        public float m_TargetShift;
    }

    static OverworldCamera gInstance;
    public static OverworldCamera Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<OverworldCamera>()); } }

    public Camera m_Camera;
    public RtsCamera m_RtsCamera = new RtsCamera();
}
