// Stand-in for Unity's UI: events, the event system and pointer handlers, canvases' graphics,
// buttons, toggles, sliders, scroll views and TextMesh Pro text. Nothing is drawn; each holds its state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Persistent calls are what Unity's inspector binds (a target and a method name, with a fixed
    /// argument or the event's own); Instantiate copies them. Runtime listeners are not copied.
    /// </summary>
    public abstract class UnityEventBase
    {
        sealed class Call
        {
            internal Object target;
            internal string method;
            internal object[] arguments;
        }

        List<Call> calls = new List<Call>();
        protected readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>Host: binds a method as the inspector does.</summary>
        public void AddPersistentListener(Object target, string method, params object[] arguments) =>
            calls.Add(new Call { target = target, method = method, arguments = arguments });

        /// <summary>The bound methods, as "Type.Method".</summary>
        public IEnumerable<string> Bindings => calls.Select(c => $"{c.target.GetType().Name}.{c.method}");

        internal UnityEventBase CopyPersistent(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.calls = calls.Select(c => new Call
            {
                target = (Object)Cloner.CopyValue(c.target, map), method = c.method, arguments = c.arguments.Select(a => Cloner.CopyValue(a, map)).ToArray()
            }).ToList();
            return copy;
        }

        protected void InvokeAll(object[] eventArguments)
        {
            foreach (Call c in calls.ToList())
            {
                if (Object.IsNull(c.target)) continue;
                object[] args = c.arguments.Length > 0 ? c.arguments : eventArguments;
                var named = c.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(x => x.Name == c.method);
                // A method without parameters is called without the event's own, as the inspector's void mode.
                MethodInfo m = named.FirstOrDefault(x => x.GetParameters().Length == args.Length)
                    ?? named.FirstOrDefault(x => x.GetParameters().Length == 0) ?? throw new MissingMethodException(c.target.GetType().Name, c.method);
                Run(() => m.Invoke(c.target, m.GetParameters().Length == 0 ? null : args));
            }
            foreach (Delegate d in listeners.ToList()) Run(() => d.DynamicInvoke(eventArguments));
        }

        static void Run(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => InvokeAll(Array.Empty<object>());
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 });
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    /// <summary>Nothing reads whether an event was used, so Use keeps no state.</summary>
    public class BaseEventData
    {
        public void Use() { }
    }

    public class PointerEventData : BaseEventData
    {
        public GameObject pointerEnter;
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        /// <summary>Runs the handlers of the first object, from target up its parents, that has one.</summary>
        public static GameObject Execute<T>(GameObject target, Action<T> handler) where T : IEventSystemHandler
        {
            // Unity's ExecuteEvents.Execute calls only the target's own handlers and returns a
            // bool. Walking up to the first object that has a handler is what Unity's
            // ExecuteHierarchy does.
            for (Transform t = target?.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.GetComponents<T>().Where(h => h is not Behaviour b || b.enabled).ToList();
                if (handlers.Count == 0) continue;
                foreach (T h in handlers) handler(h);
                return t.gameObject;
            }
            return null;
        }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current => FindObjectOfType<EventSystem>();
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }

    /// <summary>Unity's EventTrigger: an event per pointer entry, bound in the inspector.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum EventTriggerType { PointerDown, PointerUp }

        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Fire(EventTriggerType type, BaseEventData data)
        {
            foreach (Entry e in triggers.Where(e => e.eventID == type)) e.callback.Invoke(data);
        }

        public void OnPointerDown(PointerEventData eventData) => Fire(EventTriggerType.PointerDown, eventData);
        public void OnPointerUp(PointerEventData eventData) => Fire(EventTriggerType.PointerUp, eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public override string Describe() => $"Image {(enabled ? "shown" : "hidden")} sprite {(sprite ? sprite.name : "none")} color {color}";
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        /// <summary>
        /// The colours are held but never applied to targetGraphic, whereas Unity, in its default
        /// tint transition, recolours the graphic as the state changes.
        /// </summary>
        public ColorBlock colors = new ColorBlock { normalColor = Color.white };
        public Image image => targetGraphic as Image;

        /// <summary>Whether a press reaches it: active, enabled, interactable and on a shown canvas.</summary>
        public bool IsPressable() => interactable && isActiveAndEnabled && Canvas.Shown(gameObject);

        protected void Select() => EventSystem.current?.SetSelectedGameObject(gameObject);
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!IsPressable()) return;
            Select();
            onClick.Invoke();
        }

        public override string Describe() => $"Button {(IsPressable() ? "pressable" : "locked")} → {string.Join(", ", onClick.Bindings)}";
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn = true;

        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!IsPressable()) return;
            Select();
            isOn = !isOn;
        }

        public override string Describe() => $"Toggle {(isOn ? "on" : "off")} {(IsPressable() ? "pressable" : "locked")}";
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// Only the maximum has a public setter here. The minimum keeps its serialized value, 0
        /// unless set, while Unity also exposes minValue.
        /// </summary>
        [SerializeField] float m_MinValue, m_MaxValue = 1, m_Value;

        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
        /// <summary>Clamped to the range; a change calls onValueChanged.</summary>
        public float value { get => m_Value; set => Set(value); }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (v == m_Value) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }

        public override string Describe() => $"Slider {value} of {m_MinValue}..{maxValue}";
    }

    public class Scrollbar : Selectable { }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler
    {
        public RectTransform content;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        /// <summary>
        /// Dragging does nothing in this stub, unlike Unity's ScrollRect, which moves content and
        /// updates the scrollbars.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TMP_Text : MaskableGraphic
    {
        public string text = "";
        public float fontSize = 36;
        public Color faceColor = Color.white;
        /// <summary>
        /// VisibleText cuts the raw string, so rich-text tags count toward this limit, unlike TMP,
        /// which counts only rendered characters.
        /// </summary>
        public int maxVisibleCharacters = 99999;

        /// <summary>What a reader sees: the visible characters.</summary>
        public string VisibleText => text == null || maxVisibleCharacters >= text.Length ? text : text.Substring(0, Math.Max(0, maxVisibleCharacters));
        public override string Describe() => $"Text \"{VisibleText}\" size {fontSize} color {color} face {faceColor}";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public string text = "";
        /// <summary>
        /// This is a plain field, so setting it fires no event, unlike Unity's TMP_InputField.text,
        /// which raises onValueChanged.
        /// </summary>
        public override string Describe() => $"InputField \"{text}\"";
    }
}
