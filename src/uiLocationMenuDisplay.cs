using UnityEngine;

public class uiLocationMenuDisplay : MonoBehaviour
{
    static uiLocationMenuDisplay gInstance;
    public static uiLocationMenuDisplay Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiLocationMenuDisplay>()); } }

    public void StartShutdown(System.Action _CompleteMethod)
    {
        gameObject.SetActive(false);
        _CompleteMethod?.Invoke();
    }
}
