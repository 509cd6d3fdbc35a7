// Stands in for Steamworks.NET's Callback<T>: posted callbacks reach every registered handler on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public class Callback<T>
    {
        static readonly List<Callback<T>> s_Registered = new List<Callback<T>>();
        static readonly List<(T, int)> s_Pending = new List<(T, int)>();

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
            s_Pending.Add((_param, Time.frameCount));
            EngineLoop.frameUpdate -= Dispatch;
            EngineLoop.frameUpdate += Dispatch;
        }

        static void Dispatch()
        {
            // Posts from the current frame are held back, so a callback never arrives in the frame
            // it was posted; Steamworks.NET delivers whenever SteamAPI.RunCallbacks runs.
            List<(T, int)> pending = s_Pending.FindAll(p => p.Item2 != Time.frameCount);
            s_Pending.RemoveAll(p => p.Item2 != Time.frameCount);
            if (s_Pending.Count == 0)
            {
                EngineLoop.frameUpdate -= Dispatch;
            }
            foreach ((T param, int _) in pending)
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
