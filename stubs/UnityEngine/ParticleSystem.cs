// Stand-in for the Unity engine (UnityEngine.ParticleSystem): emits nothing; "playing" lasts the duration the host sets, in game time.
namespace UnityEngine
{
    // Like Unity, it stops and clears when its object is deactivated, and plays again on
    // activation (play on awake).
    public sealed class ParticleSystem : Component, IEngineTicked
    {
        private EngineActivation m_Activation;
        private bool m_Playing;
        private float m_Time;

        // Host setup: seconds from Play until it stops by itself (float.PositiveInfinity: never).
        public float duration { get; set; } = 5f;

        public bool isPlaying
        {
            get { return Sync(false) && m_Playing; }
        }

        // Starts from the beginning unless already playing.
        public void Play()
        {
            if (!Sync(false)) return;
            if (m_Playing) return;
            m_Playing = true;
            m_Time = 0f;
        }

        // Removes the particles; a playing system keeps playing.
        public void Clear()
        {
            Sync(false);
        }

        bool Sync(bool isTick)
        {
            if (!gameObject.activeInHierarchy)
            {
                m_Playing = false;
                m_Time = 0f;
                return false;
            }
            if (m_Activation.Check(this, isTick))
            {
                m_Playing = true;
                m_Time = 0f;
            }
            return true;
        }

        void IEngineTicked.EngineTick(float dt)
        {
            if (!Sync(true) || !m_Playing) return;
            m_Time += dt;
            if (m_Time >= duration) { m_Playing = false; m_Time = 0f; }
        }
    }
}
