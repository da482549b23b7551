// Stand-in for the Unity engine (UnityEngine.AudioClip, AudioSource, AudioListener, UnityEngine.Audio.AudioMixer, AudioMixerGroup): silent playback that lasts the clip's length in game time.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private readonly float m_Length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            m_Length = length;
        }

        // Seconds.
        public float length { get { return m_Length; } }
    }

    // Plays nothing: "playing" lasts the clip's length in game time, for the assigned clip (over
    // again while loop is set) and for PlayOneShot clips. Play on a paused source resumes it, else
    // it starts the assigned clip. Like Unity, it stops when disabled or deactivated.
    public sealed class AudioSource : Behaviour, IEngineTicked
    {
        private EngineActivation m_Activation;
        private float m_OneShotLeft;   // the longest remaining PlayOneShot sound
        private float m_ClipLeft;      // what remains of the assigned clip
        private bool m_Paused;

        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        // Assigning a clip stops the one playing, paused or not.
        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; m_ClipLeft = 0f; m_Paused = false; }
        }
        private AudioClip m_Clip;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!Sync(false)) return false;
                return !m_Paused && (m_OneShotLeft > 0f || m_ClipLeft > 0f);
            }
        }

        public void Play()
        {
            if (!Sync(false)) return;
            if (m_Paused) m_Paused = false;
            else if (m_Clip != null) m_ClipLeft = m_Clip.length;
        }

        public void Pause()
        {
            if (!Sync(false)) return;
            m_Paused = true;
        }

        public void Stop()
        {
            Sync(false);
            StopAll();
        }

        // The loop flag does not apply to one-shot sounds.
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !Sync(false)) return;
            if (clip.length > m_OneShotLeft) m_OneShotLeft = clip.length;
        }

        void StopAll()
        {
            m_OneShotLeft = 0f;
            m_ClipLeft = 0f;
            m_Paused = false;
        }

        // False (and silent) while disabled or inactive; on (re)activation starts over.
        bool Sync(bool isTick)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                StopAll();
                return false;
            }
            if (m_Activation.Check(this, isTick)) StopAll();
            return true;
        }

        void IEngineTicked.EngineTick(float dt)
        {
            if (!Sync(true) || m_Paused) return;
            if (m_OneShotLeft > 0f) m_OneShotLeft -= dt;
            if (m_ClipLeft > 0f)
            {
                m_ClipLeft -= dt;
                if (m_ClipLeft <= 0f && loop && m_Clip != null && m_Clip.length > 0f) m_ClipLeft += m_Clip.length;
            }
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        // Stores the value of an exposed parameter.
        public bool SetFloat(string name, float value)
        {
            m_Floats[name] = value;
            return true;
        }
    }

    public class AudioMixerGroup : Object
    {
    }
}
