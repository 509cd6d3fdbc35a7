// Stand-in for Unity's MonoBehaviour: script lifecycle messages, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

        bool m_Awoken;
        bool m_Live;
        internal bool m_Started;

        internal bool IsLive { get { return m_Live; } }

        internal void CheckLive()
        {
            if (m_Destroyed || gameObject == null)
            {
                return;
            }
            bool active = gameObject.activeInHierarchy;
            if (active && !m_Awoken)
            {
                m_Awoken = true;
                EngineLoop.Register(this);
                Message("Awake");
                if (m_Destroyed)
                {
                    return;
                }
            }
            bool live = m_Awoken && active && enabled;
            if (live != m_Live)
            {
                m_Live = live;
                Message(live ? "OnEnable" : "OnDisable");
            }
            if (!active)
            {
                StopAllCoroutines();
            }
        }

        internal void OnDestroying()
        {
            if (m_Live)
            {
                m_Live = false;
                Message("OnDisable");
            }
            StopAllCoroutines();
            CancelInvoke();
            if (m_Awoken)
            {
                Message("OnDestroy");
            }
            EngineLoop.Unregister(this);
        }

        internal object Message(string _name)
        {
            Type type = GetType();
            MethodInfo m;
            if (!s_Messages.TryGetValue((type, _name), out m))
            {
                for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_Messages[(type, _name)] = m;
            }
            if (m == null)
            {
                return null;
            }
            try
            {
                object ret = m.Invoke(this, null);
                // Any message that returns an IEnumerator is started as a coroutine here, Awake
                // included. In Unity, Awake cannot act as a coroutine.
                if (ret is IEnumerator e)
                {
                    StartCoroutine(e);
                }
                return ret;
            }
            catch (TargetInvocationException xcp)
            {
                Debug.LogException(xcp.InnerException);
                return null;
            }
        }

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            return EngineLoop.StartCoroutine(this, _routine);
        }

        public Coroutine StartCoroutine(string _method)
        {
            return StartCoroutine(_method, null);
        }

        public Coroutine StartCoroutine(string _method, object _value)
        {
            MethodInfo m = GameObject.FindMessageMethod(GetType(), _method, _value);
            object[] args = m.GetParameters().Length == 0 ? null : new[] { _value };
            return StartCoroutine((IEnumerator)m.Invoke(this, args));
        }

        public void StopCoroutine(Coroutine _routine)
        {
            EngineLoop.StopCoroutine(this, _routine, null);
        }

        public void StopCoroutine(IEnumerator _routine)
        {
            EngineLoop.StopCoroutine(this, null, _routine);
        }

        public void StopAllCoroutines()
        {
            EngineLoop.StopCoroutine(this, null, null);
        }

        public void Invoke(string _method, float _delay)
        {
            EngineLoop.Invoke(this, _method, _delay);
        }

        public void CancelInvoke()
        {
            EngineLoop.CancelInvoke(this, null);
        }

        public void CancelInvoke(string _method)
        {
            EngineLoop.CancelInvoke(this, _method);
        }

        public bool IsInvoking(string _method)
        {
            return EngineLoop.IsInvoking(this, _method);
        }

    }
}
