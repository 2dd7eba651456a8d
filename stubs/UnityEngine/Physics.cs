// Stand-in for Unity's 2D physics, plain: every collider is an axis-aligned box (size, offset,
// scale), free bodies fall under gravity and stop at solid colliders, and overlaps that begin or
// end send the trigger and collision messages. Raycasts return the collider under the origin
// point. Written for this project; no real solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        /// Every shape is a box of this size in local units.
        public Vector2 size = Vector2.one;

        internal Vector2 Center => (Vector2)transform.position + (Vector2)Vector3.Scale(offset, transform.lossyScale);

        internal Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }

        internal bool Live => !dead && enabled && gameObject.activeInHierarchy;

        internal static bool Overlap(Vector2 c1, Vector2 h1, Vector2 c2, Vector2 h2) =>
            Math.Abs(c1.x - c2.x) < h1.x + h2.x - 1e-5f && Math.Abs(c1.y - c2.y) < h1.y + h2.y - 1e-5f;

        internal bool Overlaps(Collider2D o) => Overlap(Center, Half, o.Center, o.Half);

        internal bool Contains(Vector2 p) =>
            Math.Abs(p.x - Center.x) <= Half.x && Math.Abs(p.y - Center.y) <= Half.y;

        internal Vector2 ClosestPoint(Vector2 p)
        {
            Vector2 c = Center, h = Half;
            return new Vector2(Math.Max(c.x - h.x, Math.Min(c.x + h.x, p.x)), Math.Max(c.y - h.y, Math.Min(c.y + h.y, p.y)));
        }
    }

    public class BoxCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        internal float angularVelocity;
        public float mass { get; set; } = 1;
        public float gravityScale { get; set; } = 1;
        public RigidbodyConstraints2D constraints { get; set; }
        [NonSerialized] internal Vector2 force;
        [NonSerialized] internal float torque;

        public void AddForce(Vector2 f) => force += f;
        public void AddTorque(float t) => torque += t;
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~4;
        internal static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D, bool)> contacts = new HashSet<(Collider2D, Collider2D, bool)>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) =>
            Raycast(origin, direction, distance, DefaultRaycastLayers);

        /// The collider under the origin point, nearest the camera, newest first.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Collider2D best = null;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Contains(origin)) continue;
                if (best == null || c.transform.position.z < best.transform.position.z
                    || c.transform.position.z == best.transform.position.z && c.id > best.id) best = c;
            }
            return new RaycastHit2D { collider = best };
        }

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (Component c in Engine.live)
                if (c is Collider2D col && col.Live) list.Add(col);
            return list;
        }

        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders();
            var blocked = new HashSet<(Collider2D, Collider2D)>();
            foreach (Component c in Engine.live.ToArray())
            {
                if (!(c is Rigidbody2D rb) || rb.dead || !rb.gameObject.activeInHierarchy) continue;
                RigidbodyConstraints2D k = rb.constraints;
                Vector2 v = rb.velocity + (rb.force / rb.mass + gravity * rb.gravityScale) * dt;
                if ((k & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0;
                if ((k & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0;
                rb.velocity = v;
                rb.force = Vector2.zero;
                if ((k & RigidbodyConstraints2D.FreezeRotation) == 0)
                {
                    rb.angularVelocity += rb.torque / rb.mass * dt;
                    rb.transform.Rotate(Vector3.forward, rb.angularVelocity * dt);
                }
                rb.torque = 0;
                Move(rb, new Vector2(v.x * dt, 0), all, blocked);
                Move(rb, new Vector2(0, v.y * dt), all, blocked);
            }

            var now = new HashSet<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject) continue;
                    // Any two overlapping live colliders on different objects count here, with or
                    // without a Rigidbody2D, unlike Unity, where a pair with no body reports no
                    // contact.
                    if (a.Overlaps(b) || blocked.Contains((a, b)) || blocked.Contains((b, a)))
                        now.Add((a, b, a.isTrigger || b.isTrigger));
                }
            foreach (var p in now)
            {
                if (contacts.Contains(p)) continue;
                (Collider2D a, Collider2D b, bool trigger) = p;
                if (trigger)
                {
                    if (a.Live && b.Live) Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    if (a.Live && b.Live) Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                    continue;
                }
                Vector2 point = b.ClosestPoint(a.Center);
                var contact = new[] { new ContactPoint2D { point = point } };
                if (a.Live && b.Live) Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b, contacts = contact });
                if (a.Live && b.Live) Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a, contacts = contact });
            }
            foreach (var p in contacts)
            {
                (Collider2D a, Collider2D b, bool trigger) = p;
                // Only trigger pairs get an exit message here; OnCollisionExit2D is never sent,
                // unlike Unity, which reports the end of a collision.
                if (now.Contains(p) || !trigger || a.dead || b.dead) continue;
                if (a.gameObject.activeInHierarchy) Engine.Send(a.gameObject, "OnTriggerExit2D", b);
                if (b.gameObject.activeInHierarchy) Engine.Send(b.gameObject, "OnTriggerExit2D", a);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        // Moves a body along one axis; a solid collider that it newly meets stops it there, touching it.
        static void Move(Rigidbody2D rb, Vector2 delta, List<Collider2D> all, HashSet<(Collider2D, Collider2D)> blocked)
        {
            if (delta == Vector2.zero) return;
            Transform t = rb.transform;
            Vector3 before = t.position;
            var mine = all.FindAll(c => c.gameObject == rb.gameObject && !c.isTrigger);
            var was = new List<(Collider2D, Collider2D)>();
            foreach (Collider2D m in mine)
                foreach (Collider2D o in all)
                    if (o.gameObject != rb.gameObject && !o.isTrigger && m.Overlaps(o)) was.Add((m, o));
            t.position = before + (Vector3)delta;
            foreach (Collider2D m in mine)
                foreach (Collider2D o in all)
                {
                    if (o.gameObject == rb.gameObject || o.isTrigger || !m.Overlaps(o) || was.Contains((m, o))) continue;
                    blocked.Add((m, o));
                    float depth = delta.x != 0 ? m.Half.x + o.Half.x - Math.Abs(m.Center.x - o.Center.x) : m.Half.y + o.Half.y - Math.Abs(m.Center.y - o.Center.y);
                    t.position -= (Vector3)(delta.normalized * Math.Min(depth, delta.magnitude));
                    Vector2 v = rb.velocity;
                    if (delta.x != 0) v.x = 0; else v.y = 0;
                    rb.velocity = v;
                }
        }
    }
}
