using UnityEngine;

public class uiTownServiceMenu : MonoBehaviour
{
    static uiTownServiceMenu gInstance;
    public static uiTownServiceMenu Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiTownServiceMenu>()); } }

    public void EnableMenu(string _title, ContinueFSM _cfsm, MiniHexInfo _poi, FTKPlayerID _player)
    {
    }
}
