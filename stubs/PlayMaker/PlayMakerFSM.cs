// Stands in for PlayMaker's PlayMakerFSM: the graph is scene data, so an event only becomes the active state.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    Fsm m_Fsm;

    public Fsm Fsm
    {
        get
        {
            if (m_Fsm == null || m_Fsm.Owner != this)
            {
                m_Fsm = new Fsm(this);
            }
            return m_Fsm;
        }
    }

    public string ActiveStateName => Fsm.ActiveStateName;

    public void SendEvent(string _eventName)
    {
        Fsm.Event(_eventName);
    }
}
