// Stand-in for the Unity engine's coroutines and yield instructions: Coroutine, YieldInstruction,
// WaitForSeconds, WaitUntil, CustomYieldInstruction, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    /// <summary>An operation that completes later; a coroutine yielding it waits for isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int m_DoneFrame;
        internal Action m_Complete;

        internal AsyncOperation() { m_DoneFrame = Engine.FrameCount + 1; }

        public bool isDone
        {
            get
            {
                // Completion is fixed at the frame after construction. The m_Complete action runs
                // only when isDone is first read on or after that frame. A Unity AsyncOperation
                // finishes on its own schedule and raises completed without being polled.
                bool done = Engine.FrameCount >= m_DoneFrame;
                if (done && m_Complete != null)
                {
                    Action a = m_Complete;
                    m_Complete = null;
                    a();
                }
                return done;
            }
        }

        /// <summary>
        /// Progress here only jumps from 0 to 1, while a Unity AsyncOperation reports it rising as
        /// the work proceeds.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    /// <summary>A running coroutine: a stack of nested enumerators stepped once per frame after Update.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();

        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        MonoBehaviour m_Owner;
        object m_Wait;
        float m_WaitUntil;
        int m_StepFrame;
        internal bool m_Done;

        Coroutine() { }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { m_Owner = owner };
            c.m_Stack.Push(routine);
            owner.m_Coroutines.Add(c);
            s_All.Add(c);
            c.Advance();
            return c;
        }

        internal void Stop()
        {
            m_Done = true;
            m_Stack.Clear();
            m_Owner.m_Coroutines.Remove(this);
            s_All.Remove(this);
        }

        void Advance()
        {
            m_StepFrame = Engine.FrameCount;
            while (!m_Done && m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = y;
                if (y is WaitForSeconds w)
                {
                    m_WaitUntil = Time.time + w.m_Seconds;
                }
                return;
            }
            if (!m_Done)
            {
                Stop();
            }
        }

        bool Ready()
        {
            switch (m_Wait)
            {
                case WaitForSeconds _:
                    return Time.time >= m_WaitUntil - 1e-4f;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine other:
                    return other.m_Done;
                default:
                    return Engine.FrameCount > m_StepFrame;
            }
        }

        internal static void StepAll()
        {
            foreach (Coroutine c in s_All.ToArray())
            {
                if (c.m_Done || !c.m_Owner || !c.m_Owner.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (c.Ready())
                {
                    c.Advance();
                }
            }
        }
    }
}
