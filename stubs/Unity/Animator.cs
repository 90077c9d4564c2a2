// Stand-in for the Unity engine: a plain animator. A controller asset holds states (name, tag,
// layer, a condition over the parameters, a clip length, looping or not, events and at most one
// swing of a child transform). No skeletons: a swing moves a child out and back over the clip.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimatorState
    {
        public string name, tag = "";
        public int layer;
        public Func<Animator, bool> when;
        public float length = 1f;
        public bool loop;
        public readonly List<(float time, string function)> events = new List<(float, string)>();
        public string swingPath;
        public Vector3 swingOffset;

        public AnimatorState Event(float time, string function) { events.Add((time, function)); return this; }
        public AnimatorState Swing(string childPath, Vector3 offset) { swingPath = childPath; swingOffset = offset; return this; }
    }

    public class RuntimeAnimatorController : Object
    {
        internal readonly List<AnimatorState> states;
        public RuntimeAnimatorController() { states = new List<AnimatorState>(); }
        protected RuntimeAnimatorController(RuntimeAnimatorController baseController) { states = baseController.states; }

        /// <summary>For the scene builder: a state entered when its condition turns true, or by Play.</summary>
        public AnimatorState AddState(string name, int layer = 0, float length = 1f, bool loop = false, Func<Animator, bool> when = null, string tag = "")
        {
            var s = new AnimatorState { name = name, layer = layer, length = length, loop = loop, when = when, tag = tag };
            states.Add(s);
            return s;
        }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public AnimatorOverrideController(RuntimeAnimatorController controller) : base(controller) { }
    }

    public struct AnimatorStateInfo
    {
        internal string tag;
        public float normalizedTime { get; internal set; }
        public bool IsTag(string t) => tag == t;
    }

    public class Animator : Behaviour
    {
        class Layer { public AnimatorState state; public float time; public bool fresh; public Transform swung; public Vector3 rest; }

        RuntimeAnimatorController _controller;
        Dictionary<string, float> _floats = new Dictionary<string, float>();
        Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        HashSet<string> _triggers = new HashSet<string>();
        Dictionary<int, float> _weights = new Dictionary<int, float>();
        Dictionary<int, Layer> _layers = new Dictionary<int, Layer>();
        Dictionary<AnimatorState, bool> _conditions = new Dictionary<AnimatorState, bool>();

        internal override void OnCloned()
        {
            _floats = new Dictionary<string, float>(_floats);
            _bools = new Dictionary<string, bool>(_bools);
            _triggers = new HashSet<string>();
            _weights = new Dictionary<int, float>(_weights);
            _layers = new Dictionary<int, Layer>();
            _conditions = new Dictionary<AnimatorState, bool>();
        }

        /// <summary>Swapping the controller keeps the parameters and leaves every state.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => _controller;
            set { foreach (var l in _layers.Values) Leave(l); _controller = value; _conditions.Clear(); }
        }

        public void SetBool(string name, bool value) { _bools[name] = value; _triggers.Remove(name); }
        public bool GetBool(string name) => _bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => _floats[name] = value;
        public float GetFloat(string name) => _floats.TryGetValue(name, out var v) ? v : 0f;
        /// <summary>A trigger reads as a true bool until the next animator update has seen it.</summary>
        public void SetTrigger(string name) { _bools[name] = true; _triggers.Add(name); }
        public void SetLayerWeight(int layerIndex, float weight) => _weights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => _weights.TryGetValue(layerIndex, out var w) ? w : (layerIndex == 0 ? 1f : 0f);

        Layer LayerOf(int i) => _layers.TryGetValue(i, out var l) ? l : _layers[i] = new Layer();

        public void Play(string stateName, int layer, float normalizedTime)
        {
            var s = _controller?.states.FirstOrDefault(x => x.name == stateName && (layer < 0 || x.layer == layer));
            if (s == null) { Debug.LogWarning($"Animator.Play: state {stateName} not found"); return; }
            Enter(s, normalizedTime * s.length);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var l = LayerOf(layerIndex);
            return l.state == null ? new AnimatorStateInfo { tag = "" }
                : new AnimatorStateInfo { tag = l.state.tag, normalizedTime = l.time / l.state.length };
        }

        void Enter(AnimatorState s, float time)
        {
            var l = LayerOf(s.layer);
            Leave(l);
            l.state = s;
            l.time = time;
            l.fresh = true;
            if (s.swingPath != null && (l.swung = transform.Find(s.swingPath)) != null) l.rest = l.swung.localPosition;
        }

        static void Leave(Layer l)
        {
            if (l.swung != null) l.swung.localPosition = l.rest;
            l.swung = null;
            l.state = null;
        }

        /// <summary>One animator update: states entered, clips advanced, events sent, swings moved.</summary>
        internal void Tick()
        {
            if (_controller == null) return;
            foreach (var s in _controller.states)
            {
                bool now = s.when != null && s.when(this);
                _conditions.TryGetValue(s, out bool was);
                _conditions[s] = now;
                if (now && !was && LayerOf(s.layer).state != s) Enter(s, 0f);
            }
            foreach (var l in _layers.Values.ToList())
            {
                var s = l.state;
                if (s == null) continue;
                if (s.loop && !l.fresh && !_conditions[s]) { Leave(l); continue; }
                float from = l.fresh ? -1f : l.time;
                if (!l.fresh) l.time += Time.deltaTime;
                l.fresh = false;
                float to = s.loop ? l.time : Math.Min(l.time, s.length);
                foreach (var (time, function) in s.events)
                    for (float t = time + (s.loop && from > 0 ? MathF.Floor(from / s.length) * s.length : 0f); t <= to; t += s.loop ? s.length : float.MaxValue)
                        if (t > from) gameObject.SendMessage(function);
                if (l.swung != null) l.swung.localPosition = l.rest + s.swingOffset * Mathf.Sin(Mathf.PI * Math.Min(1f, to % (s.length + 1e-6f) / s.length));
                if (!s.loop && l.time >= s.length && l.state == s)
                {
                    Leave(l);
                    // Back to a looping state of this layer whose condition still holds.
                    var next = _controller.states.FirstOrDefault(x => x.layer == s.layer && x.loop && _conditions[x]);
                    if (next != null) Enter(next, 0f);
                }
            }
            foreach (var t in _triggers) _bools[t] = false;
            _triggers.Clear();
        }

        internal string Describe() =>
            string.Join(" ", _layers.OrderBy(p => p.Key).Where(p => p.Value.state != null).Select(p => $"L{p.Key}:{p.Value.state.name}"));
    }
}
