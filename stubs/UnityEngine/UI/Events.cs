// Stand-in for Unity's UnityEvent family: listener lists invoked in order.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 _arg0);

    [Serializable]
    public class UnityEvent
    {
        [Serializable]
        class PersistentCall
        {
            public Object m_Target;
            public string m_MethodName;
        }

        [SerializeField]
        List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        [NonSerialized]
        List<UnityAction> m_Listeners = new List<UnityAction>();

        /// <summary>A call kept with the scene, as the editor sets one: Instantiate points it at the copy of its target.</summary>
        public void AddPersistentListener(UnityAction _call)
        {
            m_PersistentCalls.Add(new PersistentCall { m_Target = (Object)_call.Target, m_MethodName = _call.Method.Name });
        }

        public void AddListener(UnityAction _call)
        {
            m_Listeners.Add(_call);
        }

        public void Invoke()
        {
            // Persistent calls run before added listeners, as in Unity, but unlike Unity's, each
            // call here has no on/off call state and takes no arguments.
            foreach (PersistentCall c in m_PersistentCalls.Where(c => c.m_Target != null))
            {
                ((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), c.m_Target, c.m_MethodName))();
            }
            foreach (UnityAction a in m_Listeners.ToArray())
            {
                a();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized]
        List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> _call)
        {
            m_Listeners.Add(_call);
        }

        public void Invoke(T0 _arg0)
        {
            foreach (UnityAction<T0> a in m_Listeners.ToArray())
            {
                a(_arg0);
            }
        }
    }
}
