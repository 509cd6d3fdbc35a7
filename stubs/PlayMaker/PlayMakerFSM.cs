// Stands in for PlayMaker's PlayMakerFSM: the graph is scene data, so an event only becomes the active state.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    Fsm m_Fsm;

    public Fsm Fsm => m_Fsm ??= new Fsm(this);

    public string ActiveStateName => Fsm.ActiveStateName;

    public void SendEvent(string _eventName)
    {
        Fsm.Event(_eventName);
    }
}
