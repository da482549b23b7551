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

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public T GetComponent<T>()
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            return m_GameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            return m_GameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        // Copied by Instantiate.
        private bool m_Enabled = true;

        // An override must call base.enabled's setter (the engine tracks the change there);
        // leaf classes may instead override EngineEnabledChanged.
        public virtual bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                EngineHost.s_Version++;
                EngineEnabledChanged();
                MonoBehaviour mb = this as MonoBehaviour;
                if (!ReferenceEquals(mb, null)) EngineHost.Sync(mb);
            }
        }

        // Called after enabled changed (before OnEnable/OnDisable of a MonoBehaviour).
        protected virtual void EngineEnabledChanged() { }

        public bool isActiveAndEnabled
        {
            get { return m_GameObject != null && !m_Destroyed && m_GameObject.activeInHierarchy && enabled; }
        }
    }

    // LEAF components that run every frame: the engine calls EngineTick(Time.deltaTime) after
    // LateUpdate on each one whose object is active in the hierarchy (Behaviours: also enabled).
    internal interface IEngineTicked
    {
        void EngineTick(float dt);
    }
}
