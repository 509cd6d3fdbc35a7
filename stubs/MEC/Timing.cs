// Stands in for More Effective Coroutines' Timing: IEnumerator<float> coroutines stepped on the engine stand-in's frame loop; a yielded value is the time to resume at.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MEC
{
    public class Timing : MonoBehaviour
    {
        static Timing s_Instance;
        readonly Dictionary<IEnumerator<float>, (float m_ResumeAt, int m_Frame)> m_Routines = new Dictionary<IEnumerator<float>, (float, int)>();

        /// <summary>
        /// Returns nothing here; MEC's RunCoroutine returns a CoroutineHandle used to pause or kill
        /// the coroutine.
        /// </summary>
        public static void RunCoroutine(IEnumerator<float> _coroutine)
        {
            if (s_Instance == null)
            {
                s_Instance = new GameObject("Timing Controller").AddComponent<Timing>();
            }
            s_Instance.Step(_coroutine);
        }

        public static float WaitForSeconds(float _seconds)
        {
            return Time.time + _seconds;
        }

        void Awake()
        {
            EngineLoop.frameUpdate += Tick;
        }

        void OnDestroy()
        {
            EngineLoop.frameUpdate -= Tick;
        }

        void Tick()
        {
            foreach (var routine in m_Routines.ToList())
            {
                if (routine.Value.m_Frame != Time.frameCount && routine.Value.m_ResumeAt <= Time.time + 0.0001f)
                {
                    Step(routine.Key);
                }
            }
        }

        void Step(IEnumerator<float> _routine)
        {
            bool more;
            try
            {
                more = _routine.MoveNext();
            }
            catch (Exception xcp)
            {
                Debug.LogException(xcp);
                more = false;
            }
            if (more)
            {
                m_Routines[_routine] = (_routine.Current, Time.frameCount);
            }
            else
            {
                m_Routines.Remove(_routine);
            }
        }
    }
}
