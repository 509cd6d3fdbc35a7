using UnityEngine;

/// <summary>
/// The string of a bow, drawn between its ends; a still picture needs its mesh made from the current pose.
/// </summary>
public class BowStringRenderer : MonoBehaviour
{
    public Mesh m_SnapShotMesh;

    public void GenMeshSnapShot()
    {
        m_SnapShotMesh = new Mesh { name = name + "Snapshot" };
    }
}
