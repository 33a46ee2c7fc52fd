// Stand-in for UnityEngine (the engine): a plain engine, not Unity. Coroutine and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private bool m_stopped;
        internal object m_wait;     // what the routine last yielded
        internal int m_waitFrame;   // frame in which it yielded
        internal double m_wakeTime; // for WaitForSeconds (scaled time)

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        internal bool Finished
        {
            get { return m_stopped || m_stack.Count == 0; }
        }

        internal void Stop()
        {
            m_stopped = true;
            m_stack.Clear();
            m_wait = null;
        }

        // Runs the routine up to its next yield; nested IEnumerators run in place.
        internal void Step()
        {
            while (!m_stopped && m_stack.Count > 0)
            {
                IEnumerator top = m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_stopped)
                {
                    return;
                }
                if (!moved)
                {
                    m_stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator inner)
                {
                    m_stack.Push(inner);
                    continue;
                }
                m_wait = current;
                m_waitFrame = Time.frameCount;
                if (current is WaitForSeconds w)
                {
                    m_wakeTime = Time.m_time + w.m_seconds;
                }
                return;
            }
        }

        // In the frame's coroutine pass after Update: may it resume now?
        internal bool IsDue()
        {
            if (Finished || m_wait is WaitForEndOfFrame || m_waitFrame >= Time.frameCount)
            {
                return false;
            }
            if (m_wait is WaitForSeconds)
            {
                return Time.m_time >= m_wakeTime;
            }
            if (m_wait is Coroutine other)
            {
                return other.Finished;
            }
            return true;
        }
    }
}
