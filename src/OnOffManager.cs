using UnityEngine;

/// <summary>
/// Hands each scene singleton its instance when the scene starts.
/// </summary>
public class OnOffManager : MonoBehaviour
{
    public interface ISingleton
    {
        void InitializeSingleton();
    }

    void Awake()
    {
        foreach (MonoBehaviour mb in FindObjectsOfType<MonoBehaviour>())
        {
            if (mb is ISingleton s)
            {
                s.InitializeSingleton();
            }
        }
    }
}
