// Stand-in for the Unity engine (UnityEngine.Animator, AnimatorStateInfo): a state machine the host sets up (named states with durations, bool transitions) that runs in game time.
using System.Collections.Generic;

namespace UnityEngine
{
    // Layer 0 only. The host adds states (the first added is the default state); a state with a
    // next state moves on when its duration has passed, otherwise it stays (normalizedTime grows past 1).
    // SetBool switches to the state of a matching bool transition (from any state). Like Unity, the
    // animator returns to its default state (and resets its bools) when it is (re)enabled or activated.
    public sealed class Animator : Behaviour, IEngineTicked
    {
        private sealed class State
        {
            public string name;
            public float duration;
            public string next;
        }

        private sealed class BoolTransition
        {
            public string param;
            public bool value;
            public string toState;
        }

        private State[] m_States = new State[0];
        private BoolTransition[] m_Transitions = new BoolTransition[0];
        private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        private EngineActivation m_Activation;
        private int m_Current;
        private float m_Time;

        // Host setup: a state lasting duration seconds, then going on to next (null: stays).
        public void AddState(string name, float duration, string next = null)
        {
            var list = new List<State>(m_States);
            list.Add(new State { name = name, duration = duration, next = next });
            m_States = list.ToArray();
        }

        // Host setup: SetBool(param, value) switches to toState.
        public void AddBoolTransition(string param, bool value, string toState)
        {
            var list = new List<BoolTransition>(m_Transitions);
            list.Add(new BoolTransition { param = param, value = value, toState = toState });
            m_Transitions = list.ToArray();
        }

        public void SetBool(string name, bool value)
        {
            bool active = Sync(false);
            var bools = new Dictionary<string, bool>(m_Bools);
            bools[name] = value;
            m_Bools = bools;
            if (!active) return;
            foreach (BoolTransition t in m_Transitions)
            {
                if (t.param != name || t.value != value) continue;
                int to = IndexOf(t.toState);
                if (to >= 0 && to != m_Current) { m_Current = to; m_Time = 0f; }
                return;
            }
        }

        public void Play(string stateName)
        {
            Sync(false);
            int i = IndexOf(stateName);
            if (i < 0) return;
            m_Current = i;
            m_Time = 0f;
        }

        // Back to the default state, bools cleared.
        public void Rebind()
        {
            Sync(false);
            Reset();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Sync(false);
            if (m_States.Length == 0) return new AnimatorStateInfo(null, 0f, 0f);
            State s = m_States[m_Current];
            return new AnimatorStateInfo(s.name, s.duration > 0f ? m_Time / s.duration : 1f, s.duration);
        }

        void Reset()
        {
            m_Current = 0;
            m_Time = 0f;
            if (m_Bools.Count > 0) m_Bools = new Dictionary<string, bool>();
        }

        int IndexOf(string name)
        {
            for (int i = 0; i < m_States.Length; i++)
                if (m_States[i].name == name) return i;
            return -1;
        }

        bool Sync(bool isTick)
        {
            if (!enabled || !gameObject.activeInHierarchy) return false;
            if (m_Activation.Check(this, isTick)) Reset();
            return true;
        }

        void IEngineTicked.EngineTick(float dt)
        {
            if (!Sync(true) || m_States.Length == 0) return;
            if (m_Current >= m_States.Length) m_Current = 0;
            m_Time += dt;
            for (int guard = 0; guard < 100; guard++)
            {
                State s = m_States[m_Current];
                if (s.next == null || m_Time < s.duration) break;
                int to = IndexOf(s.next);
                if (to < 0) break;
                m_Time -= System.Math.Max(s.duration, 0f);
                m_Current = to;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_Name;
        private readonly float m_NormalizedTime;
        private readonly float m_Length;

        internal AnimatorStateInfo(string name, float normalizedTime, float length)
        {
            m_Name = name;
            m_NormalizedTime = normalizedTime;
            m_Length = length;
        }

        // The state's name, or "Base Layer.<name>".
        public bool IsName(string name)
        {
            return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
        }

        // Time in the state divided by its duration (1 per completed pass).
        public float normalizedTime { get { return m_NormalizedTime; } }
        // The state's duration in seconds.
        public float length { get { return m_Length; } }
    }
}
