// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, IEngineTicked): parts attached to a GameObject; Behaviours can be enabled and disabled.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        // Set by the engine right after construction.
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject != null ? m_GameObject.m_Transform : null; } }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public T GetComponent<T>()
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            return m_GameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        // Copied by Instantiate.
        private bool m_Enabled = true;

        // An override must call base.enabled's setter (the engine tracks the change there).
        public virtual bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                EngineHost.s_Version++;
                MonoBehaviour mb = this as MonoBehaviour;
                if (!ReferenceEquals(mb, null)) EngineHost.Sync(mb);
            }
        }
    }

    // LEAF components that run every frame: the engine calls EngineTick(Time.deltaTime) after
    // LateUpdate on each one whose object is active in the hierarchy (Behaviours: also enabled).
    internal interface IEngineTicked
    {
        void EngineTick(float dt);
    }
}
