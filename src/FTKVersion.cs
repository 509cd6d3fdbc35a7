/*
 * Carries the game's version number and build, set in the inspector, through a scene singleton
 * found and cached on first use.
 */
using UnityEngine;

public class FTKVersion : MonoBehaviour
{
    static FTKVersion gInstance;
    public static FTKVersion Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<FTKVersion>();
            }
            return gInstance;
        }
    }

    public string m_Version = "1.0";
    public string m_Build = "0";
    public bool m_IsDevelopment;

    public string GetVersion()
    {
        return m_Version;
    }

    public string GetVersionFull()
    {
        // The build is joined on with a dot, so "1.0" and "0" give "1.0.0".
        return m_Version + "." + m_Build;
    }
}
