// Stand-in for Unity's coroutine handle and yield instructions.
using System;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float _seconds)
        {
            m_Seconds = _seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        /// <summary>
        /// No constructor sets this here, unlike Unity's WaitUntil(Func&lt;bool&gt;).
        /// </summary>
        readonly Func<bool> m_Predicate;

        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        /// <summary>
        /// Nothing sets this here, so keepWaiting is false at once; Unity's constructor takes the
        /// wait time.
        /// </summary>
        readonly float m_Until;

        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_Until; } }
    }
}
