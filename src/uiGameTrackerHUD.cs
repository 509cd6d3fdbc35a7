/*
 * Lazily finds and caches the scene's tracker HUD and gives other code its flag alert.
 */
using UnityEngine;

public class uiGameTrackerHUD : MonoBehaviour
{
    static uiGameTrackerHUD gInstance;
    /// <summary>
    /// The first get searches the scene. A destroyed instance compares equal to null in Unity, so
    /// the scene is searched again after that.
    /// </summary>
    public static uiGameTrackerHUD Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiGameTrackerHUD>()); } }

    public uiFlagAlert m_FlagAlert;

    public void SetCurrentPlayerLocationDisplay(CharacterOverworld _cow)
    {
    }

    public void SetStoryQuestGoals(GameStage _stage, int _goal)
    {
    }
}
