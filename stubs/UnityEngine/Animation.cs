// Stand-in for the Unity engine (UnityEngine.Animator, AnimatorStateInfo): a state machine the host sets up (named states with durations) that runs in game time.
using System.Collections.Generic;

namespace UnityEngine
{
    // Layer 0 only. The host adds states (the first added is the default state); a state with a
    // next state moves on when its duration has passed, otherwise it stays. Like Unity, the
    // animator returns to its default state when it is (re)enabled or activated.
    public sealed class Animator : Behaviour, IEngineTicked
    {
        private sealed class State
        {
            public string name;
            public float duration;
            public string next;
        }

        private State[] m_States = new State[0];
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

        // No bool transitions are set up, so a bool changes no state.
        public void SetBool(string name, bool value)
        {
            Sync(false);
        }

        // Back to the default state.
        public void Rebind()
        {
            Sync(false);
            Reset();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Sync(false);
            if (m_States.Length == 0) return new AnimatorStateInfo(null);
            return new AnimatorStateInfo(m_States[m_Current].name);
        }

        void Reset()
        {
            m_Current = 0;
            m_Time = 0f;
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

        internal AnimatorStateInfo(string name)
        {
            m_Name = name;
        }

        // The state's name, or "Base Layer.<name>".
        public bool IsName(string name)
        {
            return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
        }
    }
}
