// Stand-in for the Unity engine: the runtime that holds the scene, sends messages and runs frames.
// One frame is 1/50 s of scaled time; the order follows the engine's: input, Start, physics, Update,
// coroutines and invokes, animators, LateUpdate, virtual camera, destroys, a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> assets = new List<Object>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        /// <summary>Above zero while a scene or a copy is being built: messages wait until it is whole.</summary>
        internal static int deferred;
        internal static int frame;

        internal static IEnumerable<GameObject> SceneOrder() =>
            objects.Where(g => g.transform.parent == null).ToList().SelectMany(g => g.transform.Subtree()).Where(g => g.Live);

        /// <summary>Components of active game objects in scene order.</summary>
        internal static IEnumerable<T> Live<T>() =>
            SceneOrder().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Sends a message; an exception is printed as one line and the frame goes on.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Find(mb.GetType(), name);
            if (m == null || mb.IsDead) return;
            Guard(() => m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                var at = e.TargetSite == null ? "" : $" (at {e.TargetSite.DeclaringType?.Name}.{e.TargetSite.Name})";
                PlayerLoop.Errors++;
                PlayerLoop.Out.WriteLine($"{e.GetType().Name}: {e.Message}{at}");
            }
        }

        internal static void QueueStart(MonoBehaviour mb) { if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb); }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled) { Call(mb, "OnEnable"); QueueStart(mb); }
        }

        /// <summary>Awake, or OnEnable if already awake, for each newly active object below go.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (var g in go.transform.Subtree().Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList())
                {
                    if (!c.awoken) Wake(c);
                    else if (c is MonoBehaviour mb && mb.enabled) { Call(mb, "OnEnable"); QueueStart(mb); }
                }
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().Where(m => m.awoken && m.enabled).ToList()) Call(mb, "OnDisable");
        }

        internal static void Step(Coroutine co)
        {
            if (co.done) return;
            bool alive = false;
            co.lastFrame = frame;
            Guard(() =>
            {
                alive = co.routine.MoveNext();
                if (alive) co.waitUntil = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            });
            if (!alive) co.done = true;
        }

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return (T)original.CloneShallow();
            var map = new Dictionary<Object, Object>();
            deferred++;
            GameObject copy;
            try
            {
                copy = Copy(source, parent, map);
                copy.name = source.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Remap(c, map);
            }
            finally { deferred--; }
            if (copy.Live && copy.activeInHierarchy) Activate(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            g.transform.SetParent(parent, false);
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            if (!s.activeSelf) g.SetActive(false);
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (var c in s.components.Where(c => !(c is Transform)))
            {
                var n = (Component)c.CloneShallow();
                n.gameObject = g;
                n.awoken = n.started = false;
                n.OnCloned();
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var child in s.transform.children) Copy(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>References inside the copied hierarchy are pointed at the copies.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            object Map(object v) => v is Object o && map.TryGetValue(o, out var n) ? n : v;
            for (var t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v is Object) f.SetValue(c, Map(v));
                    else if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i)), i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var item in list) copy.Add(Map(item));
                        f.SetValue(c, copy);
                    }
                    else if (v is Events.UnityEvent e) f.SetValue(c, e.CopyWith(Map));
                }
        }

        static void DestroyNow(Object o)
        {
            if (o.IsDead) return;
            if (o is GameObject g)
            {
                if (g.Live && g.activeInHierarchy) foreach (var x in g.transform.Subtree().ToList()) Deactivate(x);
                foreach (var x in g.transform.Subtree().ToList()) { x.destroyed = true; objects.Remove(x); }
                g.transform.SetParent(null, false);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        /// <summary>Runs one frame.</summary>
        internal static void Frame()
        {
            frame++;
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.Step();
            foreach (var mb in pendingStart.ToList())
            {
                if (mb.IsDead) pendingStart.Remove(mb);
                else if (mb.isActiveAndEnabled && mb.gameObject.Live) { pendingStart.Remove(mb); mb.started = true; Call(mb, "Start"); }
            }
            Physics.Step();
            Send("Update");
            // Coroutines end with their object: destroyed or inactive.
            foreach (var co in coroutines.ToList())
                if (!co.done && (co.owner.IsDead || !co.owner.gameObject.activeInHierarchy)) co.done = true;
                else if (!co.done && co.lastFrame != frame && Time.time >= co.waitUntil - 1e-5f) Step(co);
            coroutines.RemoveAll(co => co.done);
            foreach (var inv in invokes.Where(i => Time.time >= i.time - 1e-5f).ToList())
            {
                invokes.Remove(inv);
                if (!inv.owner.IsDead) Call(inv.owner, inv.method);
            }
            foreach (var a in Live<Animator>().Where(a => a.enabled)) a.Tick();
            Send("LateUpdate");
            Cinemachine.CinemachineVirtualCamera.Drive();
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (SceneManager.pending != null) Load(SceneManager.pending);
        }

        static void Send(string message)
        {
            foreach (var mb in Live<MonoBehaviour>().Where(m => m.started && m.enabled))
                if (!mb.IsDead && mb.isActiveAndEnabled) Call(mb, message);
        }

        /// <summary>Destroys the scene's objects and builds the named one.</summary>
        internal static void Load(string scene)
        {
            SceneManager.pending = null;
            if (!SceneManager.builders.TryGetValue(scene, out var build))
            {
                PlayerLoop.Out.WriteLine($"Scene '{scene}' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (var g in SceneOrder().Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            ClearScene();
            SceneManager.active = scene;
            deferred++;
            try { Guard(build); }
            finally { deferred--; }
            foreach (var root in SceneOrder().Where(g => g.transform.parent == null).ToList())
                if (root.Live && root.activeInHierarchy) Activate(root);
        }

        static void ClearScene()
        {
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingStart.Clear();
            destroyQueue.Clear();
            Physics.Clear();
        }

        /// <summary>A new run of the program: no scene, clock at zero, saved prefs read again.</summary>
        internal static void Reset()
        {
            foreach (var g in SceneOrder().ToList()) g.destroyed = true;
            ClearScene();
            assets.Clear();
            Resources.cache.Clear();
            PlayerPrefs.Load();
            InputSystem.InputAction.enabledActions.Clear();
            Input.Reset();
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            SceneManager.pending = null;
            SceneManager.active = "";
            Application.quitting = false;
            frame = 0;
        }
    }
}
