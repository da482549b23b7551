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

    // Plays nothing: "playing" lasts the clip's length in game time (forever for the looping clip).
    // Like Unity, it stops when disabled or deactivated, and plays its clip when (re)enabled if playOnAwake.
    public sealed class AudioSource : Behaviour, IEngineTicked
    {
        private EngineActivation m_Activation;
        private bool m_ClipPlaying;
        private float m_ClipTime;
        private float m_OneShotLeft;   // the longest remaining PlayOneShot sound
        private bool m_Paused;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!Sync(false)) return false;
                return !m_Paused && (m_ClipPlaying || m_OneShotLeft > 0f);
            }
        }

        // Starts the assigned clip from the beginning (and unpauses).
        public void Play()
        {
            if (!Sync(false)) return;
            m_Paused = false;
            m_ClipPlaying = clip != null;
            m_ClipTime = 0f;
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

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        // The loop flag does not apply to one-shot sounds.
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !Sync(false)) return;
            if (clip.length > m_OneShotLeft) m_OneShotLeft = clip.length;
        }

        void StopAll()
        {
            m_ClipPlaying = false;
            m_ClipTime = 0f;
            m_OneShotLeft = 0f;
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
            if (m_Activation.Check(this, isTick))
            {
                StopAll();
                if (playOnAwake && clip != null) { m_ClipPlaying = true; }
            }
            return true;
        }

        void IEngineTicked.EngineTick(float dt)
        {
            if (!Sync(true) || m_Paused) return;
            if (m_ClipPlaying)
            {
                m_ClipTime += dt;
                if (!loop && (clip == null || m_ClipTime >= clip.length)) { m_ClipPlaying = false; m_ClipTime = 0f; }
            }
            if (m_OneShotLeft > 0f) m_OneShotLeft -= dt;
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

        // False if the parameter was never set.
        public bool GetFloat(string name, out float value)
        {
            return m_Floats.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object
    {
    }
}
