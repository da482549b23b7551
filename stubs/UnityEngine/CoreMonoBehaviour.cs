// Stand-in for the Unity engine (UnityEngine.MonoBehaviour, YieldInstruction, Coroutine, WaitForSeconds, AsyncOperation): scripts, their coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy,
    // OnApplicationQuit, OnMouseDown, OnTrigger*2D) are found by name, private ones too.
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Started;
        // OnEnable was sent and OnDisable not yet: the script is running.
        [NonSerialized] internal bool m_Running;
        [NonSerialized] internal EngineMessages m_Messages;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineCoroutines.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, this)) routine.m_Done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in EngineCoroutines.s_All)
                if (ReferenceEquals(c.m_Owner, this) && c.m_Stack.Count > 0 && ReferenceEquals(c.m_Stack[0], routine)) c.m_Done = true;
        }

        public void StopAllCoroutines()
        {
            EngineCoroutines.StopAll(this);
        }

        // Calls the method (by name, no arguments) after time seconds of game time.
        public void Invoke(string methodName, float time)
        {
            EngineCoroutines.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            EngineCoroutines.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineCoroutines.CancelInvokes(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return EngineCoroutines.IsInvoking(this, methodName);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        // Running enumerators, outermost first.
        internal List<IEnumerator> m_Stack = new List<IEnumerator>();
        internal object m_Wait;
        internal double m_ResumeAt;
        internal int m_YieldFrame;
        internal bool m_Done;

        internal Coroutine() { }
    }

    // Waits this many seconds of game (scaled) time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }

        internal AsyncOperation() { }
    }
}
