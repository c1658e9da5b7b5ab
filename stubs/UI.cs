// Stand-in for the Unity engine's UI, events and event system: Text, Image, Button, Slider,
// UnityEvent with persistent calls (wired by the host as the inspector would), and the pointer
// handlers, reached by EventSystem.Tap, Press and Release.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// A call saved with the scene: a method of a target, with an optional fixed argument.
    /// </summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField]
        private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized]
        protected List<Delegate> _listeners = new List<Delegate>();

        /// <summary>
        /// What the inspector saves when a method is chosen for the event.
        /// </summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        public void RemoveAllListeners() { _listeners.Clear(); }

        protected void Fire(params object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null) continue;
                object[] callArgs = call.argument != null ? new[] { call.argument } : args;
                MethodInfo m = EngineLoop.Find(call.target.GetType(), call.methodName, callArgs.Length);
                if (m == null && callArgs.Length > 0)
                {
                    // A method without parameters may be chosen for any event (the inspector's void call).
                    m = EngineLoop.Find(call.target.GetType(), call.methodName, 0);
                    callArgs = new object[0];
                }
                if (m != null) EngineLoop.Guard(() => m.Invoke(call.target, callArgs));
            }
            foreach (Delegate d in _listeners.ToArray()) EngineLoop.Guard(() => d.DynamicInvoke(args));
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction call) { _listeners.Remove(call); }
        public void Invoke() { Fire(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { _listeners.Remove(call); }
        public void Invoke(T0 arg0) { Fire(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { _listeners.Add(call); }
        public void Invoke(T0 arg0, T1 arg1) { Fire(arg0, arg1); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    /// <summary>
    /// Delivers a player's touch on an object, in the next frame, to the nearest object up the
    /// hierarchy with an active, enabled handler, as Unity's event system does.
    /// </summary>
    public static class EventSystem
    {
        public static void Press(GameObject target)
        {
            Input.PressMouse(target.transform.position);
            EngineLoop.Post(() => Execute<IPointerDownHandler>(target, h => h.OnPointerDown(Data(target))));
        }

        /// <summary>
        /// The click follows whether or not Press reached the same object, whereas Unity sends a
        /// click only when the press and the release land on the same object.
        /// </summary>
        public static void Release(GameObject target)
        {
            EngineLoop.Post(() =>
            {
                Execute<IPointerUpHandler>(target, h => h.OnPointerUp(Data(target)));
                Execute<IPointerClickHandler>(target, h => h.OnPointerClick(Data(target)));
            });
        }

        private static PointerEventData Data(GameObject target)
        {
            return new PointerEventData { position = target.transform.position };
        }

        private static void Execute<T>(GameObject target, Action<T> handle)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                T[] handlers = t.gameObject.Components
                    .Where(c => c is T && !c.Destroyed && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled))
                    .Cast<T>().ToArray();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers) EngineLoop.Guard(() => handle(h));
                return;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField]
        private float m_FillAmount = 1;
        public Sprite sprite;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color pressedColor;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, pressedColor = new Color(0.78f, 0.78f, 0.78f, 1) };
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Every click counts here, whereas Unity's Button reacts only to the left pointer
            // button.
            if (interactable && isActiveAndEnabled) m_OnClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField]
        private float m_Value;
        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } }

        public float value
        {
            get { return m_Value; }
            set
            {
                // Always clamped to 0..1, whereas Unity's Slider clamps to its minValue and
                // maxValue and can round to whole numbers; this stub has no fields for either.
                float v = Mathf.Clamp01(value);
                if (v == m_Value) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }
}
