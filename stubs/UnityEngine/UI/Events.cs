// Stand-in for Unity's UnityEvent family: listener lists invoked in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 _arg0);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized]
        List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction _call)
        {
            m_Listeners.Add(_call);
        }

        public void RemoveListener(UnityAction _call)
        {
            m_Listeners.Remove(_call);
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public void Invoke()
        {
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

        public void RemoveListener(UnityAction<T0> _call)
        {
            m_Listeners.Remove(_call);
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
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
