// The engine's frame loop for the stand-in: the host and the tests call it in place of Unity's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        class Routine
        {
            public MonoBehaviour m_Owner;
            public IEnumerator m_Root;
            public Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
            public Coroutine m_Handle;
            public object m_Wait;
            public float m_WaitUntil;
            public int m_Frame;
        }

        class PendingInvoke
        {
            public MonoBehaviour m_Owner;
            public string m_Method;
            public float m_Time;
        }

        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> s_Routines = new List<Routine>();
        static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        static readonly List<(Object, float)> s_Destroy = new List<(Object, float)>();

        public static event Action frameUpdate;

        internal static void Register(MonoBehaviour _b)
        {
            s_Behaviours.Add(_b);
        }

        internal static void Unregister(MonoBehaviour _b)
        {
            s_Behaviours.Remove(_b);
        }

        internal static void QueueDestroy(Object _o, float _time)
        {
            s_Destroy.Add((_o, _time));
        }

        /// <summary>
        /// FixedUpdate, physics and rendering, which Unity's player loop also runs each frame, have
        /// no step here.
        /// </summary>
        public static void RunFrame()
        {
            Time.Advance();
            foreach (MonoBehaviour b in s_Behaviours.ToList())
            {
                if (b.IsLive && !b.m_Started)
                {
                    b.m_Started = true;
                    b.Message("Start");
                }
            }
            foreach (MonoBehaviour b in s_Behaviours.ToList())
            {
                if (b.IsLive && b.m_Started)
                {
                    b.Message("Update");
                }
            }
            frameUpdate?.Invoke();
            RunInvokes();
            StepRoutines(false);
            foreach (MonoBehaviour b in s_Behaviours.ToList())
            {
                if (b.IsLive && b.m_Started)
                {
                    b.Message("LateUpdate");
                }
            }
            StepRoutines(true);
            foreach ((Object o, float t) in s_Destroy.ToList())
            {
                if (t <= Time.time)
                {
                    s_Destroy.Remove((o, t));
                    Object.DestroyImmediate(o);
                }
            }
        }

        public static void RunFrames(int _count)
        {
            for (int i = 0; i < _count; i++)
            {
                RunFrame();
            }
        }

        public static void RunSeconds(float _seconds)
        {
            float end = Time.time + _seconds;
            while (Time.time < end - 0.0001f)
            {
                RunFrame();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in GameObject.s_All.ToList())
            {
                if (go.transform.parent == null)
                {
                    Object.DestroyImmediate(go);
                }
            }
            GameObject.s_All.Clear();
            s_Behaviours.Clear();
            s_Routines.Clear();
            s_Invokes.Clear();
            s_Destroy.Clear();
            frameUpdate = null;
            Resources.s_Registered.Clear();
            Time.Restart();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            Routine r = new Routine { m_Owner = _owner, m_Root = _routine, m_Handle = new Coroutine() };
            r.m_Stack.Push(_routine);
            s_Routines.Add(r);
            Step(r);
            return r.m_Handle;
        }

        internal static void StopCoroutine(MonoBehaviour _owner, Coroutine _handle, IEnumerator _routine)
        {
            foreach (Routine r in s_Routines.ToList())
            {
                if (r.m_Owner == _owner && (_handle == null || r.m_Handle == _handle) && (_routine == null || r.m_Root == _routine))
                {
                    Finish(r);
                }
            }
        }

        static void Finish(Routine _r)
        {
            s_Routines.Remove(_r);
            _r.m_Handle.m_Done = true;
        }

        static void StepRoutines(bool _endOfFrame)
        {
            foreach (Routine r in s_Routines.ToList())
            {
                if (!s_Routines.Contains(r) || r.m_Frame == Time.frameCount || (r.m_Wait is WaitForEndOfFrame) != _endOfFrame)
                {
                    continue;
                }
                if (Ready(r))
                {
                    Step(r);
                }
            }
        }

        static bool Ready(Routine _r)
        {
            switch (_r.m_Wait)
            {
                case WaitForSeconds _:
                    return Time.time >= _r.m_WaitUntil - 0.0001f;
                case Coroutine c:
                    return c.m_Done;
                default:
                    return true;
            }
        }

        static void Step(Routine _r)
        {
            _r.m_Frame = Time.frameCount;
            _r.m_Wait = null;
            while (_r.m_Stack.Count > 0)
            {
                IEnumerator top = _r.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception xcp)
                {
                    Debug.LogException(xcp);
                    Finish(_r);
                    return;
                }
                if (!s_Routines.Contains(_r))
                {
                    return;
                }
                if (!more)
                {
                    _r.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    _r.m_Stack.Push(nested);
                    continue;
                }
                _r.m_Wait = y;
                if (y is WaitForSeconds w)
                {
                    _r.m_WaitUntil = Time.time + w.m_Seconds;
                }
                if (y is Coroutine c && c.m_Done)
                {
                    continue;
                }
                return;
            }
            Finish(_r);
        }

        internal static void Invoke(MonoBehaviour _owner, string _method, float _delay)
        {
            s_Invokes.Add(new PendingInvoke { m_Owner = _owner, m_Method = _method, m_Time = Time.time + _delay });
        }

        internal static void CancelInvoke(MonoBehaviour _owner, string _method)
        {
            s_Invokes.RemoveAll(i => i.m_Owner == _owner && (_method == null || i.m_Method == _method));
        }

        internal static bool IsInvoking(MonoBehaviour _owner, string _method)
        {
            return s_Invokes.Any(i => i.m_Owner == _owner && i.m_Method == _method);
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke i in s_Invokes.ToList())
            {
                if (i.m_Time > Time.time + 0.0001f || !s_Invokes.Contains(i))
                {
                    continue;
                }
                s_Invokes.Remove(i);
                if (i.m_Owner != null && i.m_Owner.isActiveAndEnabled)
                {
                    i.m_Owner.Message(i.m_Method);
                }
            }
        }
    }
}
