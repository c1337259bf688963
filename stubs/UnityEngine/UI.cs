// Stand-in for Unity: UnityEvent, the event-system interfaces and the uGUI components (Text, Image, Button, Toggle, Slider, ...). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Persistent calls (set in a view) are data: a target component and a public method name.
    public abstract class UnityEventBase
    {
        internal List<(Object target, string method)> calls = new List<(Object, string)>();

        internal UnityEventBase CloneRemapped(Dictionary<Object, Object> map)
        {
            var e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var (t, m) in calls) e.calls.Add((!(t is null) && map.TryGetValue(t, out var x) ? x : t, m));
            return e;
        }

        // A one-parameter method gets the event value, or else the sender component or its GameObject if the type fits.
        internal void InvokePersistent(object value, Component sender)
        {
            foreach (var (t, m) in calls.ToArray())
            {
                if (!t) continue;
                MethodInfo best = null; object[] args = null;
                foreach (var mi in t.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (mi.Name != m) continue;
                    var ps = mi.GetParameters();
                    if (ps.Length == 0 && best == null) best = mi;
                    if (ps.Length != 1) continue;
                    Type pt = ps[0].ParameterType;
                    object a = value != null && pt.IsInstanceOfType(value) ? value
                        : sender != null && pt.IsInstanceOfType(sender) ? sender
                        : sender != null && pt.IsInstanceOfType(sender.go) ? sender.go : null;
                    if (a != null) { best = mi; args = new[] { a }; break; }
                }
                if (best == null) throw new MissingMethodException(t.GetType().Name, m);
                best.Invoke(t, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        internal void Invoke(Component sender)
        {
            InvokePersistent(null, sender);
            foreach (var l in listeners.ToArray()) l();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        internal void Invoke(T0 value, Component sender)
        {
            InvokePersistent(value, sender);
            foreach (var l in listeners.ToArray()) l(value);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseEventData { internal BaseEventData() { } }
    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// This constructor is internal and takes no argument. Unity's PointerEventData constructor
        /// is public and takes an EventSystem.
        /// </summary>
        internal PointerEventData() { }
        public Vector2 position { get; set; }
    }
    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
    }

    // The loader's holder for onPointerDown / onPointerUp wiring (what an EventTrigger does in a Unity view).
    internal sealed class PointerEvents : MonoBehaviour
    {
        public UnityEvent<PointerEventData> onPointerDown = new UnityEvent<PointerEventData>();
        public UnityEvent<PointerEventData> onPointerUp = new UnityEvent<PointerEventData>();
        PointerEventData Data() => new PointerEventData { position = new Vector2(Screen.width / 2f, Screen.height / 2f) };
        internal void Down() => onPointerDown.Invoke(Data(), this);
        internal void Up() => onPointerUp.Invoke(Data(), this);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        Color col = Color.white;
        public virtual Color color { get => col; set => col = value; }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : MaskableGraphic
    {
        string txt = "";
        /// <summary>
        /// This setter stores null as null. Unity's Text setter stores a null or empty value as an
        /// empty string.
        /// </summary>
        public virtual string text { get => txt; set => txt = value; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent click = new ButtonClickedEvent();
        /// <summary>
        /// onClick has only a getter here, while Unity's can also be set. This class has no click
        /// handling. Unity's Button invokes onClick itself on a pointer click or submit, when the
        /// button is active and interactable.
        /// </summary>
        public ButtonClickedEvent onClick => click;
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        ToggleEvent changed = new ToggleEvent();
        bool on = true;
        public ToggleEvent onValueChanged => changed;
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; changed.Invoke(value, this); }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        SliderEvent changed = new SliderEvent();
        float val;
        public float minValue { get; set; } = 0;
        public float maxValue { get; set; } = 1;
        public bool wholeNumbers { get; set; }
        public SliderEvent onValueChanged => changed;
        public virtual float value
        {
            get => val;
            set
            {
                float v = Math.Max(minValue, Math.Min(maxValue, value));
                if (wholeNumbers) v = (float)Math.Round(v);
                if (v == val) return;
                val = v;
                changed.Invoke(v, this);
            }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
    }

    public class ScrollRect : UIBehaviour { }
}
