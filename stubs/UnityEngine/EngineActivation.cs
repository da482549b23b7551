// Stand-in for the Unity engine (UnityEngine): notices when a leaf component has just become active (Unity resets audio, animators and particles then).
namespace UnityEngine
{
    // A value field in the component (so Instantiate copies it by value). Call Check on every read
    // while the component is active and in EngineTick. Active components are ticked at the end of
    // every frame, so one that was neither ticked at the end of the previous frame nor (re)activated
    // during it was (re)activated this frame (objects built by a scene load at a frame's end get
    // their first tick one frame later); a copy made by Instantiate is told apart by its instance id.
    // Not seen: an object switched off and on again within one frame.
    internal struct EngineActivation
    {
        private bool m_Init;
        private int m_Id;
        private int m_TickFrame;
        private int m_HandledFrame;

        internal bool Check(Object owner, bool isTick)
        {
            int f = EngineHost.Frame;
            int id = owner.GetInstanceID();
            bool activated;
            if (!m_Init || m_Id != id)
            {
                m_Init = true;
                m_Id = id;
                m_TickFrame = int.MinValue / 2;
                m_HandledFrame = int.MinValue / 2;
                activated = true;
            }
            else
            {
                activated = m_TickFrame < f - 1 && m_HandledFrame < f - 1;
            }
            if (activated) m_HandledFrame = f;
            if (isTick) m_TickFrame = f;
            return activated;
        }
    }
}
