// Stand-in for the Unity engine (UnityEngine.EventSystems.UIBehaviour, UnityEngine.UI.*): UI components that hold their state; the host's click stands in for the event system.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
    }

    public class Text : MaskableGraphic
    {
        private string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public abstract class BaseVertexEffect : UIBehaviour
    {
    }

    public class Shadow : BaseVertexEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow
    {
    }

    public class Selectable : UIBehaviour
    {
        // The host's click: only on an enabled selectable of an active object.
        // Returns false when the click does nothing.
        internal bool EngineClick()
        {
            if (!enabled || !gameObject.activeInHierarchy) return false;
            OnEngineClick();
            return true;
        }

        internal virtual void OnEngineClick() { }
    }

    // Listeners added at run time (Instantiate gives a copy its own event, listeners re-pointed at the copy).
    public class ButtonClickedEvent
    {
        private readonly List<Action> m_Listeners = new List<Action>();

        public void AddListener(Action call) { m_Listeners.Add(call); }

        public void Invoke()
        {
            foreach (Action a in m_Listeners.ToArray()) a();
        }
    }

    public class ToggleEvent
    {
        private readonly List<Action<bool>> m_Listeners = new List<Action<bool>>();

        public void AddListener(Action<bool> call) { m_Listeners.Add(call); }

        public void Invoke(bool value)
        {
            foreach (Action<bool> a in m_Listeners.ToArray()) a(value);
        }
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        internal override void OnEngineClick() { onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        private bool m_IsOn = true;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        // Setting a new value calls the onValueChanged listeners.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        internal override void OnEngineClick() { isOn = !isOn; }
    }
}
