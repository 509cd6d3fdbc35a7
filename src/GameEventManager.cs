/*
 * A scene singleton, found on first use and cached, that holds the quest in play.
 */
using UnityEngine;

public class GameEventManager : MonoBehaviour
{
    static GameEventManager gInstance;
    public static GameEventManager Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<GameEventManager>()); } }

    [System.NonSerialized]
    public Quest m_CurrentQuest;
}
