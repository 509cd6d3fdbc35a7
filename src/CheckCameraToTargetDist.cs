/*
 * Tests whether the overworld camera is within a set distance of its target; a camera with no
 * target always counts as close enough.
 */
using UnityEngine;

public class CheckCameraToTargetDist
{
    float m_Distance;

    public CheckCameraToTargetDist(float _distance)
    {
        m_Distance = _distance;
    }

    public bool CloseEnough()
    {
        OverworldCamera cam = OverworldCamera.Instance;
        return cam.m_Target == null || Vector3.Distance(cam.transform.position, cam.m_Target.position) <= m_Distance;
    }
}
