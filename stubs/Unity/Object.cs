// Stand-in for the Unity engine: objects, game objects, components and their messages.
// Plain C# objects kept in the engine's scene list; messages are found by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    /// <summary>
    /// The min and max arguments are dropped in this stub, unlike Unity, where RangeAttribute keeps
    /// them as public fields. Likewise, HeaderAttribute above drops its header text, which Unity
    /// keeps.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string fileName; public string menuName; }

    public class Object
    {
        static int _nextId;
        readonly int _id = ++_nextId;
        internal bool destroyed;
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }

        public int GetInstanceID() => _id;
        internal virtual bool IsDead => destroyed;

        // Like the engine, a destroyed object compares equal to null.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsDead;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override string ToString() => name;

        internal Object CloneShallow()
        {
            var copy = (Object)MemberwiseClone();
            typeof(Object).GetField("_id", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(copy, ++_nextId);
            return copy;
        }

        public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.destroyQueue.Add(obj); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Instantiate(original, parent, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original, null, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Components of active game objects in scene order, then loaded assets.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = Engine.Live<T>().ToList();
            found.AddRange(Engine.assets.OfType<T>().Where(a => !a.destroyed));
            return found.ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var asset = (ScriptableObject)Activator.CreateInstance(type, true);
            asset.name = type.Name;
            Engine.assets.Add(asset);
            return asset;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool _active = true;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>In a scene, not a prefab asset, not destroyed.</summary>
        internal bool Live => !isPrefab && !destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        /// <summary>For the scene builder: turns this hierarchy into a prefab asset, out of the scene.</summary>
        public GameObject MarkAsPrefab()
        {
            foreach (var g in transform.Subtree()) { g.isPrefab = true; Engine.objects.Remove(g); }
            return this;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (Live && Engine.deferred == 0 && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() =>
            transform.Subtree().Where(g => g == this || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            // Walks up the hierarchy to the root, including inactive ancestors and this object
            // even when inactive. Unity's parameterless GetComponentInParent finds components only
            // on active game objects.
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components) if (c is T found) return found;
            return default;
        }

        /// <summary>
        /// Any string is compared as it is in this stub, unlike Unity, which reports an error for a
        /// tag that is not defined in the project.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (_active == value) return;
            var before = transform.Subtree().Where(g => g.activeInHierarchy).ToList();
            _active = value;
            if (!Live || Engine.deferred > 0) return;
            if (value) Engine.Activate(this);
            else foreach (var g in before) Engine.Deactivate(g);
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object that has it.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList()) Engine.Call(mb, methodName);
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.SceneOrder().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool IsDead => destroyed || gameObject == null;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

        /// <summary>After Instantiate copied this component: per-copy state that must not be shared.</summary>
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && awoken && gameObject.Live && gameObject.activeInHierarchy)
                {
                    if (value) { Engine.Call(mb, "OnEnable"); Engine.QueueStart(mb); }
                    else Engine.Call(mb, "OnDisable");
                }
            }
        }
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal float waitUntil;
        internal int lastFrame;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public void StopCoroutine(Coroutine co) { if (co != null) co.done = true; }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
    }
}
