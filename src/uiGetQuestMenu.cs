using UnityEngine;

public class uiGetQuestMenu : MonoBehaviour
{
    static uiGetQuestMenu gInstance;
    public static uiGetQuestMenu Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiGetQuestMenu>()); } }

    public void EnableMenu(string _title, ContinueFSM _cfsm, MiniHexInfo _poi, FTKPlayerID _player)
    {
    }
}
