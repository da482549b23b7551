// Stand-in for the Unity engine (UnityEngine): notices when a leaf component has just become active (Unity resets audio, animators and particles then).
namespace UnityEngine
{
    // A value field in the component (so Instantiate copies it by value). Call Check on every read
    // and in EngineTick, while the component is active. Every frame from 1 on ends with a tick pass
    // over all active components, so a component that missed the latest pass was inactive then and
    // has been (re)activated since. A copy made by Instantiate is told apart by its instance id.
    // Not seen: an object switched off and on again between two passes; and, for a read made after
    // the current frame's pass (scene builders, host code between frames), a pass in which no
    // component at all was ticked.
    internal struct EngineActivation
    {
        const int None = int.MinValue / 2;
        // The frame of the latest tick pass that ticked anything.
        static int s_TickFrame = None;

        private bool m_Init;
        private int m_Id;
        private int m_Seen;   // the latest pass this component is known to have been active through

        // The latest tick pass that has happened (frame 0, the first scene's build, has none).
        static int LastPass(int f)
        {
            if (s_TickFrame == f) return f;
            return f - 1 >= 1 ? f - 1 : None;
        }

        internal bool Check(Object owner, bool isTick)
        {
            int f = EngineHost.Frame;
            if (isTick) s_TickFrame = f;
            int id = owner.GetInstanceID();
            if (!m_Init || m_Id != id)
            {
                m_Init = true;
                m_Id = id;
                // New (or a fresh copy): current through this frame's pass, whether it was made
                // before the pass or after it (a scene built at the frame's end).
                m_Seen = f;
                return true;
            }
            if (isTick)
            {
                bool missed = m_Seen < (f - 1 >= 1 ? f - 1 : None);
                m_Seen = f;
                return missed;
            }
            int last = LastPass(f);
            if (m_Seen >= last) return false;
            m_Seen = last;
            return true;
        }
    }
}
