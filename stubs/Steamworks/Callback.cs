// Stands in for Steamworks.NET's Callback<T>: posted callbacks reach every registered handler on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public class Callback<T>
    {
        static readonly List<Callback<T>> s_Registered = new List<Callback<T>>();
        static readonly List<T> s_Pending = new List<T>();

        readonly Action<T> m_Func;

        Callback(Action<T> _func)
        {
            m_Func = _func;
        }

        public static Callback<T> Create(Action<T> _func)
        {
            Callback<T> callback = new Callback<T>(_func);
            s_Registered.Add(callback);
            return callback;
        }

        internal static void Post(T _param)
        {
            s_Pending.Add(_param);
            EngineLoop.frameUpdate -= Dispatch;
            EngineLoop.frameUpdate += Dispatch;
        }

        static void Dispatch()
        {
            EngineLoop.frameUpdate -= Dispatch;
            List<T> pending = new List<T>(s_Pending);
            s_Pending.Clear();
            foreach (T param in pending)
            {
                foreach (Callback<T> callback in s_Registered.ToArray())
                {
                    // A handler on a destroyed scene object no longer hears callbacks.
                    if (callback.m_Func.Target is UnityEngine.Object owner && owner == null)
                    {
                        s_Registered.Remove(callback);
                        continue;
                    }
                    callback.m_Func(param);
                }
            }
        }
    }
}
