// Stand-in for the Unity engine: audio (one-shots are printed), blank clips and sprites, the camera,
// Gizmos (no renderer here: they draw nothing), legacy Input, the Input System's actions, and the
// Cinemachine virtual camera and axis.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A named blank placeholder: there is no sound here.</summary>
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    /// <summary>A named blank placeholder: there is no image here.</summary>
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float spatialBlend;
        public bool playOnAwake = true;

        /// <summary>Prints "♪ object: clip".</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) throw new ArgumentNullException(nameof(clip), "PlayOneShot was called with a null AudioClip.");
            PlayerLoop.Out.WriteLine($"♪ {gameObject.name}: {clip.name}");
        }

        /// <summary>One-shots end as soon as they are printed, so nothing is left playing to stop.</summary>
        public void Stop() { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first active, enabled camera on an object tagged MainCamera.</summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>A ray through the screen point, in perspective from this camera's transform.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f), aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2f * pos.x / Screen.width - 1f) * tan * aspect, (2f * pos.y / Screen.height - 1f) * tan, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    /// <summary>The legacy input manager, read from the devices at the start of each frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<string> down = new HashSet<string>();
        internal static Vector2 look;
        static Vector2 _frameLook;
        static bool _mouse, _mouseUp;

        public static Vector3 mousePosition;
        public static bool GetMouseButton(int button) => button == 0 && _mouse;
        public static bool GetMouseButtonUp(int button) => button == 0 && _mouseUp;
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? _frameLook.x : axisName == "Mouse Y" ? _frameLook.y : 0f;

        internal static void Reset() { down.Clear(); look = _frameLook = Vector2.zero; _mouse = _mouseUp = false; mousePosition = Vector3.zero; }

        internal static void Step()
        {
            _frameLook = look;
            look = Vector2.zero;
            bool mouse = down.Contains("mouse0");
            _mouseUp = _mouse && !mouse;
            _mouse = mouse;
            foreach (var action in InputSystem.InputAction.enabledActions.ToList()) action.Sample();
        }
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button }

    /// <summary>An action bound to keys or buttons ("&lt;Keyboard&gt;/space", "&lt;Mouse&gt;/leftButton") or a WASD composite.</summary>
    public class InputAction
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();
        readonly List<string> _keys = new List<string>();
        readonly Dictionary<string, string> _parts = new Dictionary<string, string>();
        object _value;

        public string name { get; }
        public InputActionType type { get; }
        public bool enabled => enabledActions.Contains(this);
        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string name = null, InputActionType type = InputActionType.Button, string binding = null)
        {
            this.name = name;
            this.type = type;
            if (binding != null) AddBinding(binding);
        }

        static string Key(string path) => path == "<Mouse>/leftButton" ? "mouse0" : path.Substring(path.IndexOf('/') + 1);

        public void AddBinding(string path) => _keys.Add(Key(path));

        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax(this);

        public struct CompositeSyntax
        {
            readonly InputAction _action;
            internal CompositeSyntax(InputAction action) { _action = action; }
            public CompositeSyntax With(string part, string path) { _action._parts[part.ToLowerInvariant()] = Key(path); return this; }
        }

        public void Enable() { if (!enabled) { enabledActions.Add(this); _value = null; } }
        public void Disable() => enabledActions.Remove(this);

        bool Down(string part) => _parts.TryGetValue(part, out var k) && Input.down.Contains(k);

        object Read()
        {
            if (_parts.Count > 0)
            {
                var v = new Vector2((Down("right") ? 1 : 0) - (Down("left") ? 1 : 0), (Down("up") ? 1 : 0) - (Down("down") ? 1 : 0)).normalized;
                return v == Vector2.zero ? null : (object)v;
            }
            return _keys.Any(Input.down.Contains) ? (object)1f : null;
        }

        /// <summary>Started and performed when it leaves its default, performed on each change, canceled when back.</summary>
        internal void Sample()
        {
            object now = Read(), was = _value;
            if (Equals(now, was)) return;
            _value = now;
            var context = new CallbackContext(now);
            if (was == null) Raise(started, context);
            if (now != null) Raise(performed, context);
            else Raise(canceled, context);
        }

        static void Raise(Action<CallbackContext> handlers, CallbackContext context)
        {
            if (handlers == null) return;
            foreach (Action<CallbackContext> h in handlers.GetInvocationList()) Engine.Guard(() => h(context));
        }

        public struct CallbackContext
        {
            readonly object _value;
            internal CallbackContext(object value) { _value = value; }
            public T ReadValue<T>() where T : struct => _value is T v ? v : default;
        }
    }
}

namespace Cinemachine
{
    using UnityEngine;

    public struct LensSettings { public float FieldOfView; }

    /// <summary>An input axis: Update adds the named input axis times the speed and time, then wraps or clamps.</summary>
    public struct AxisState
    {
        public float Value;
        public float m_MinValue, m_MaxValue, m_MaxSpeed;
        public string m_InputAxisName;
        public bool m_Wrap;

        public bool Update(float deltaTime)
        {
            float input = Input.GetAxis(m_InputAxisName);
            Value += input * m_MaxSpeed * deltaTime;
            float range = m_MaxValue - m_MinValue;
            if (m_Wrap && range > 0)
            {
                while (Value > m_MaxValue) Value -= range;
                while (Value < m_MinValue) Value += range;
            }
            else Value = Mathf.Clamp(Value, m_MinValue, m_MaxValue);
            return input != 0;
        }
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow, LookAt;
        public LensSettings m_Lens = new LensSettings { FieldOfView = 60f };

        /// <summary>After LateUpdate: the main camera takes the live virtual camera's target pose and lens.</summary>
        internal static void Drive()
        {
            var vcam = Engine.Live<CinemachineVirtualCamera>().FirstOrDefault(v => v.enabled);
            var cam = Camera.main;
            if (vcam == null || cam == null) return;
            if (vcam.Follow != null)
            {
                cam.transform.position = vcam.Follow.position;
                cam.transform.rotation = vcam.Follow.rotation;
            }
            cam.fieldOfView = vcam.m_Lens.FieldOfView;
        }
    }
}
