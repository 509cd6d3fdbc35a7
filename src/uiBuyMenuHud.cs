using UnityEngine;

public class uiBuyMenuHud : MonoBehaviour
{
    static uiBuyMenuHud gInstance;
    public static uiBuyMenuHud Instance { get { return gInstance != null ? gInstance : (gInstance = FindObjectOfType<uiBuyMenuHud>()); } }

    public void EnableMenu(string _title, ContinueFSM _cfsm, MiniHexInfo _poi, FTKPlayerID _player)
    {
    }
}
