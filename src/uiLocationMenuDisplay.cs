using UnityEngine;

public class uiLocationMenuDisplay : MonoBehaviour
{
    static uiLocationMenuDisplay gInstance;
    public static uiLocationMenuDisplay Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiLocationMenuDisplay>()); } }

    public Material m_PortalPortraitMaterial;

    public void HideTemporarily()
    {
        gameObject.SetActive(false);
    }

    public void StartShutdown(System.Action _CompleteMethod = null)
    {
        gameObject.SetActive(false);
        _CompleteMethod?.Invoke();
    }
}
