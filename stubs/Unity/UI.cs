// Stand-in for the Unity engine's UI and TextMeshPro: events, buttons, sliders, images, texts,
// dropdowns, input fields with validators, and the drag interfaces. Nothing is drawn: `show` prints them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void Invoke() { foreach (var l in _listeners.ToList()) Engine.Guard(() => l()); }

        /// <summary>A copy whose listeners on copied objects call the copies.</summary>
        internal UnityEvent CopyWith(Func<object, object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (var l in _listeners)
                copy._listeners.Add(l.Target == null ? l : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map(l.Target), l.Method));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : MonoBehaviour
    {
        float _value;
        public float minValue;
        public float maxValue = 1f;
        /// <summary>
        /// Changing minValue or maxValue here leaves an already stored value unclamped, whereas
        /// Unity's Slider clamps it again when either bound is set.
        /// </summary>
        public float value { get => _value; set => _value = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace TMPro
{
    /// <summary>A text; while not enabled it is hidden.</summary>
    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value;
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    /// <summary>Each typed character goes through the validator, which may change the text or refuse it.</summary>
    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
        public int caretPosition;
        public TMP_InputValidator inputValidator;

        internal void Type(string typed)
        {
            foreach (char ch in typed)
            {
                if (inputValidator == null) { text = text.Insert(caretPosition++, ch.ToString()); continue; }
                string t = text;
                int pos = caretPosition;
                if (inputValidator.Validate(ref t, ref pos, ch) == 0) continue;
                text = t;
                caretPosition = pos;
            }
        }
    }
}
