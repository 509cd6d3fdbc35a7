// Stands in for PlayMaker's Fsm: an event is logged and becomes the active state's name.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        public Fsm(PlayMakerFSM _owner)
        {
            Owner = _owner;
        }

        public PlayMakerFSM Owner { get; }
        public string ActiveStateName { get; private set; } = string.Empty;

        public void Event(string _eventName)
        {
            ActiveStateName = _eventName;
            Debug.Log("FSM " + Owner.name + ": " + _eventName);
        }
    }
}
