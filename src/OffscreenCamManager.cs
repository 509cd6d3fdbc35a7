/*
 * Hands out offscreen cameras keyed by name and size, and creates each one from a prefab the first
 * time it is asked for. Every new camera is a child of this manager, set along its local x axis at
 * a distance set by how many cameras exist, then sized through Init.
 */
using UnityEngine;
using System.Collections.Generic;
//Secondary Camera for Art Preview
//This manages the instances of the Offscreen Camera Script for each image we need to render, by name, width, and height.
public class OffscreenCamManager : MonoBehaviour
{
    public OffscreenCamera m_OffscreenCameraPrefab;
    List<OffscreenCamera> m_Cameras;
    Dictionary<string, OffscreenCamera> m_CameraTable;

    /// <summary>
    /// The first access finds the scene instance; later accesses reuse the cached one.
    /// </summary>
    public static OffscreenCamManager Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = GameObject.FindObjectOfType<OffscreenCamManager>();
            }
            return gInstance;
        }
    }
    static OffscreenCamManager gInstance;

    void Awake()
    {
        m_CameraTable = new Dictionary<string, OffscreenCamera>();
    }

    public OffscreenCamera GetOSC(string _name, int _width, int _height)
    {
        // The key joins name, width and height, e.g. "Hero,256,128"; the same name at another size
        // gets a separate camera.
        string name = _name + "," + _width.ToString() + "," + _height.ToString();

        if (m_CameraTable.ContainsKey(name))
        {
            return m_CameraTable[name];
        }
        else
        {
            OffscreenCamera newCam = GameObject.Instantiate(m_OffscreenCameraPrefab);
            m_CameraTable[name] = newCam;
            newCam.transform.parent = transform;
            newCam.transform.localRotation = Quaternion.identity;
            // The count is read after the add, so the first camera sits at x=1000, the second at
            // 2000, and so on.
            newCam.transform.localPosition =  new Vector3(m_CameraTable.Count * 1000, 0, 0);
            newCam.Init(_width, _height);
            return newCam;
        }
    }


}
