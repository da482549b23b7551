// Stand-in for the Unity engine (UnityEngine.MonoBehaviour, YieldInstruction, Coroutine, AsyncOperation): scripts and their coroutines.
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
        internal int m_YieldFrame;
        internal bool m_Done;

        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }

        internal AsyncOperation() { }
    }
}
