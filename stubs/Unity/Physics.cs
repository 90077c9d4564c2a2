// Stand-in for the Unity engine: plain box physics. Colliders are world boxes (rotation ignored);
// rigidbodies move by their velocity, triggers get enter and exit messages, rays and spheres test
// the boxes on a layer mask, a character controller stands on solid boxes, a nav agent walks straight.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>The box swept this step by a moving rigidbody, if any.</summary>
        internal (Vector3 min, Vector3 max)? swept;
        internal abstract (Vector3 min, Vector3 max) Box();
        internal (Vector3 min, Vector3 max) TestBox => swept ?? Box();
        internal bool Active => enabled && gameObject.activeInHierarchy && gameObject.Live;

        internal static (Vector3, Vector3) Around(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 c = t.TransformPoint(center), h = t.ScaleOf(size) / 2f;
            h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
            return (c - h, c + h);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override (Vector3 min, Vector3 max) Box() => Around(transform, center, size);
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float height = 2f;
        public float radius = 0.5f;
        Vector3 _frameMotion;
        int _frame = -1;

        internal override (Vector3 min, Vector3 max) Box() =>
            Around(transform, center, new Vector3(radius * 2f, height, radius * 2f));

        /// <summary>This frame's motion over deltaTime.</summary>
        public Vector3 velocity => _frame == Engine.frame && Time.deltaTime > 0 ? _frameMotion / Time.deltaTime : Vector3.zero;

        /// <summary>Moves by motion; moving down, it stops on top of a solid box under it (one whose top is below its middle).</summary>
        public void Move(Vector3 motion)
        {
            var (min, max) = Box();
            if (motion.y < 0)
                foreach (var c in Physics.Solids().Where(c => c.gameObject != gameObject))
                {
                    var (bmin, bmax) = c.Box();
                    bool under = min.x + motion.x < bmax.x && max.x + motion.x > bmin.x && min.z + motion.z < bmax.z && max.z + motion.z > bmin.z;
                    if (under && bmax.y <= (min.y + max.y) / 2f && bmax.y > min.y + motion.y) motion.y = bmax.y - min.y;
                }
            transform.position += motion;
            if (_frame != Engine.frame) { _frame = Engine.frame; _frameMotion = Vector3.zero; }
            _frameMotion += motion;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public bool useGravity = true;
        public bool isKinematic;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() => _touching.Clear();

        internal static IEnumerable<Collider> All() => Engine.Live<Collider>().Where(c => c.Active);
        internal static IEnumerable<Collider> Solids() => All().Where(c => !c.isTrigger);
        static IEnumerable<Collider> OnLayers(int layerMask) => All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0);

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;

        /// <summary>One physics step: bodies and agents move, then triggers enter and exit.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (var rb in Engine.Live<Rigidbody>().Where(r => !r.isKinematic))
            {
                var own = rb.gameObject.GetComponentsOf<Collider>();
                var before = own.Select(c => c.Box()).ToList();
                if (rb.useGravity) rb.velocity += gravity * dt;
                // Bodies only fall and move by their velocity here: nothing pushes them apart from
                // solid colliders, where Unity would stop them.
                rb.transform.position += rb.velocity * dt;
                for (int i = 0; i < own.Count; i++)
                {
                    var after = own[i].Box();
                    own[i].swept = (Vector3.Min(before[i].min, after.min), Vector3.Max(before[i].max, after.max));
                }
            }
            foreach (var agent in Engine.Live<AI.NavMeshAgent>().Where(a => a.enabled)) agent.Walk(dt);

            var colliders = All().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any overlapping pair with a trigger counts here, even with no rigidbody on
                    // either object, while Unity needs one. Only enter and exit are sent, never
                    // OnTriggerStay.
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a.TestBox, b.TestBox)) now.Add((a, b));
                }
            foreach (var c in colliders) c.swept = null;
            var entered = now.Where(p => !_touching.Contains(p)).ToList();
            var left = _touching.Where(p => !now.Contains(p) && !p.Item1.IsDead && !p.Item2.IsDead).ToList();
            _touching = now;
            foreach (var (a, b) in entered) { Message(a, b, "OnTriggerEnter"); Message(b, a, "OnTriggerEnter"); }
            foreach (var (a, b) in left) { Message(a, b, "OnTriggerExit"); Message(b, a, "OnTriggerExit"); }
        }

        static void Message(Collider to, Collider other, string name)
        {
            if (to.IsDead || !to.gameObject.activeInHierarchy) return;
            // Disabled behaviours are skipped here, but Unity sends trigger messages to disabled
            // MonoBehaviours too.
            foreach (var mb in to.gameObject.GetComponentsOf<MonoBehaviour>().Where(m => m.isActiveAndEnabled)) Engine.Call(mb, name, other);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);

        /// <summary>Nearest box on the mask's layers along the ray; boxes the ray starts in are skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool hit = false;
            foreach (var c in OnLayers(layerMask))
            {
                var (min, max) = c.Box();
                float near = 0f, far = float.MaxValue;
                bool inside = true, miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    float o = k == 0 ? origin.x : k == 1 ? origin.y : origin.z;
                    float v = k == 0 ? d.x : k == 1 ? d.y : d.z;
                    float lo = k == 0 ? min.x : k == 1 ? min.y : min.z, hi = k == 0 ? max.x : k == 1 ? max.y : max.z;
                    if (o <= lo || o >= hi) inside = false;
                    if (Math.Abs(v) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (miss || inside || near > far || near > best) continue;
                best = near;
                hit = true;
                hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
            }
            return hit;
        }

        /// <summary>Whether any box on the mask's layers comes within radius of the position.</summary>
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
        {
            foreach (var c in OnLayers(layerMask))
            {
                var (min, max) = c.Box();
                Vector3 nearest = Vector3.Max(min, Vector3.Min(max, position));
                if ((nearest - position).sqrMagnitude <= radius * radius) return true;
            }
            return false;
        }
    }

    internal static class ComponentLists
    {
        internal static List<T> GetComponentsOf<T>(this GameObject g) => g.components.OfType<T>().ToList();
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3? _destination;

        /// <summary>
        /// This always returns true, where Unity's gives false when the path request fails.
        /// </summary>
        public bool SetDestination(Vector3 target) { _destination = target; return true; }

        /// <summary>Walks straight toward the destination and stops within stoppingDistance of it.</summary>
        internal void Walk(float dt)
        {
            if (_destination == null) return;
            Vector3 to = _destination.Value - transform.position;
            float dist = to.magnitude;
            if (dist <= stoppingDistance || dist < 1e-4f) return;
            transform.position += to / dist * Math.Min(speed * dt, dist);
        }
    }
}
