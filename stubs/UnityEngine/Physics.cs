// Stand-in for the Unity engine (UnityEngine): colliders, rigidbodies and queries, without
// collision response but for the character controller. Boxes are axis-aligned and scale is ignored.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;

        internal Vector3 WorldCenter { get { return transform.position + transform.rotation * center; } }
        internal virtual bool IsSphere { get { return false; } }
        internal virtual float Radius { get { return 0; } }
        internal virtual Vector3 HalfSize { get { return Vector3.zero; } }
        /// <summary>How far from its centre the collider can reach along any axis, at most.</summary>
        internal float Reach { get { Vector3 h = HalfSize; return Radius + h.x + h.y + h.z; } }
        internal bool Live { get { return !destroyed && gameObject.activeInHierarchy && !gameObject.IsAsset; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override bool IsSphere { get { return true; } }
        internal override float Radius { get { return radius; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize { get { return size / 2; } }
    }

    /// <summary>
    /// Unity also has Above and Below and slides the controller along what it hits. Here any
    /// blocked step gives Sides and no movement.
    /// </summary>
    public enum CollisionFlags { None = 0, Sides = 1 }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        /// <summary>
        /// This makes the controller an axis-aligned box, where Unity's controller is a capsule of
        /// this radius and height.
        /// </summary>
        internal override Vector3 HalfSize { get { return new Vector3(radius, height / 2, radius); } }

        /// <summary>Moves unless the step goes deeper into a solid collider outside its own hierarchy; then stays and sends OnControllerColliderHit.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 from = transform.position;
            Collider blocker = null;
            foreach (var c in Physics.LiveColliders())
            {
                if (c.isTrigger || c == this || Physics.SameBody(this, c)) continue;
                float before = Physics.Depth(this, c, Vector3.zero);
                float after = Physics.Depth(this, c, motion);
                if (after > 0 && after > before + 1e-5f) { blocker = c; break; }
            }
            if (blocker == null) { transform.position = from + motion; return CollisionFlags.None; }
            Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit(blocker), true, false);
            return CollisionFlags.Sides;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;

        // One push of a 0.02 s physics step.
        public void AddForce(Vector3 force) { velocity = velocity + force / mass * 0.02f; }
    }

    public class Collision
    {
        public Collider collider { get; }
        public Transform transform { get { return collider.transform; } }
        internal Collision(Collider other) { collider = other; }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; }
        public Transform transform { get { return collider.transform; } }
        internal ControllerColliderHit(Collider other) { collider = other; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static List<Collider> LiveColliders()
        {
            Engine.ActiveObjects();
            return Engine.colliders;
        }
        /// <summary>Whether a T is on the collider's object or a parent of it.</summary>
        static bool OnBody<T>(Collider c) where T : class
        {
            for (var t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<T>() != null) return true;
            return false;
        }
        internal static bool SameBody(Collider a, Collider b) { return a.transform.root == b.transform.root; }

        static Vector3 Closest(Vector3 p, Vector3 min, Vector3 max)
        {
            return new Vector3(Math.Max(min.x, Math.Min(p.x, max.x)), Math.Max(min.y, Math.Min(p.y, max.y)), Math.Max(min.z, Math.Min(p.z, max.z)));
        }
        /// <summary>How deep a (moved by offset) goes into b; 0 when apart.</summary>
        internal static float Depth(Collider a, Collider b, Vector3 offset)
        {
            Vector3 ca = a.WorldCenter + offset, cb = b.WorldCenter;
            if (a.IsSphere && b.IsSphere) return Math.Max(0, a.Radius + b.Radius - Vector3.Distance(ca, cb));
            if (a.IsSphere || b.IsSphere)
            {
                Collider s = a.IsSphere ? a : b, box = a.IsSphere ? b : a;
                Vector3 sc = a.IsSphere ? ca : cb, bc = a.IsSphere ? cb : ca;
                Vector3 min = bc - box.HalfSize, max = bc + box.HalfSize;
                Vector3 d = sc - Closest(sc, min, max);
                if (d.sqrMagnitude > 0) return Math.Max(0, s.Radius - d.magnitude);
                float inside = Math.Min(Math.Min(Math.Min(sc.x - min.x, max.x - sc.x), Math.Min(sc.y - min.y, max.y - sc.y)), Math.Min(sc.z - min.z, max.z - sc.z));
                return s.Radius + inside;
            }
            Vector3 ha = a.HalfSize, hb = b.HalfSize;
            float ox = ha.x + hb.x - Math.Abs(ca.x - cb.x), oy = ha.y + hb.y - Math.Abs(ca.y - cb.y), oz = ha.z + hb.z - Math.Abs(ca.z - cb.z);
            return ox > 0 && oy > 0 && oz > 0 ? Math.Min(ox, Math.Min(oy, oz)) : 0;
        }

        static SphereCollider probe;
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            if (probe == null)
            {
                probe = new GameObject("probe").AddComponent<SphereCollider>();
                Engine.objects.Remove(probe.gameObject);
            }
            probe.radius = radius;
            probe.transform.position = position;
            return LiveColliders().Where(c => Near(c, position, radius) && Depth(probe, c, Vector3.zero) > 0).ToArray();
        }

        static bool Near(Collider c, Vector3 p, float radius)
        {
            Vector3 d = c.WorldCenter - p;
            float reach = radius + c.Reach;
            return Math.Abs(d.x) < reach && Math.Abs(d.y) < reach && Math.Abs(d.z) < reach;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float best = distance;
            foreach (var c in LiveColliders())
            {
                float t = Entry(ray, c);
                if (t > 0 && t <= best) { best = t; hitInfo = new RaycastHit { collider = c }; }
            }
            return hitInfo.collider != null;
        }
        static float Entry(Ray ray, Collider c)
        {
            Vector3 o = ray.origin, d = ray.direction, cc = c.WorldCenter;
            if (c.IsSphere)
            {
                Vector3 m = o - cc;
                float b = Vector3.Dot(m, d), q = Vector3.Dot(m, m) - c.Radius * c.Radius, disc = b * b - q;
                return q > 0 && disc >= 0 ? -b - (float)Math.Sqrt(disc) : -1;
            }
            Vector3 min = cc - c.HalfSize, max = cc + c.HalfSize;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9) { if (oo[i] < lo[i] || oo[i] > hi[i]) return -1; continue; }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near > 0 ? near : -1;
        }

        /// <summary>Moves the bodies, then sends the trigger and collision messages of the contacts that began or ended.</summary>
        internal static void Step(float dt)
        {
            foreach (var body in Engine.ActiveObjects().Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic).ToList())
            {
                if (body.useGravity) body.velocity = body.velocity + new Vector3(0, -9.81f, 0) * dt;
                body.transform.position = body.transform.position + body.velocity * dt;
            }
            var live = LiveColliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in live.Where(c => OnBody<Rigidbody>(c) || OnBody<CharacterController>(c)))
            {
                Vector3 at = a.WorldCenter;
                foreach (var b in live)
                    if (a != b && Near(b, at, a.Reach) && !SameBody(a, b) && Depth(a, b, Vector3.zero) > 0)
                        now.Add(a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a));
            }
            // Only enter messages and OnTriggerExit are sent. Unity also sends OnTriggerStay,
            // OnCollisionStay and OnCollisionExit, which this stub never sends.
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList())
            {
                var (a, b) = pair;
                if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
                else if (OnBody<Rigidbody>(a) || OnBody<Rigidbody>(b)) { Tell(a, "OnCollisionEnter", new Collision(b)); Tell(b, "OnCollisionEnter", new Collision(a)); }
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
            {
                var (a, b) = pair;
                if ((a.isTrigger || b.isTrigger) && a.Live && b.Live) { Tell(a, "OnTriggerExit", b); Tell(b, "OnTriggerExit", a); }
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }
        static void Tell(Collider c, string message, object other)
        {
            if (c.Live) Engine.Send(c.gameObject, message, other, true, false);
        }
    }
}
