/*
 * Moves this transform toward a target each frame at a fixed speed. SetTarget chooses the target
 * and can jump straight to it first.
 */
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
    public float m_FollowSpeed = 5.0f;

    [System.NonSerialized]
    public Transform m_Target;

    /// <summary>
    /// The camera's look point follows _target; an instant follow puts it there at once.
    /// </summary>
    public void SetTarget(Transform _target, bool _instant)
    {
        m_Target = _target;
        if (_instant)
        {
            // The target's position is read right away, so an instant follow with a null _target
            // throws.
            transform.position = m_Target.position;
        }
    }

    void LateUpdate()
    {
        if (m_Target != null)
        {
            // MoveTowards limits each step to the speed times the frame time. At 5 units per
            // second and 0.02 s per frame, the camera moves at most 0.1 units per frame and stops
            // exactly on the target without overshooting.
            transform.position = Vector3.MoveTowards(transform.position, m_Target.position, m_FollowSpeed * Time.deltaTime);
        }
    }
}
