// Stand-in for Unity's 2D physics, plain: Rigidbody2D (position follows the transform, MovePosition,
// velocity, AddForce, constraints; dynamic bodies fall under gravity), box and circle colliders, trigger
// enter messages after each fixed step, and Physics2D.OverlapCircle with a layer mask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        [NonSerialized] Vector2? pendingMove;
        [NonSerialized] Vector2 force;

        public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;
        public bool simulated { get; set; } = true;
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public RigidbodyConstraints2D constraints { get; set; }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 position) => pendingMove = position;

        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
        }

        /// <summary>
        /// Bodies only move: nothing pushes solid colliders apart, so non-trigger colliders pass
        /// through each other here, unlike Unity, which resolves such contacts.
        /// </summary>
        internal void Step(float dt)
        {
            if (pendingMove.HasValue)
            {
                position = pendingMove.Value;
                pendingMove = null;
                force = Vector2.zero;
                return;
            }
            // A Static body still moves by its velocity here, though in Unity a static body never
            // moves; a Kinematic one moves by velocity with no gravity or force, as in Unity.
            if (bodyType == RigidbodyType2D.Dynamic)
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            Vector2 v = velocity;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0;
            velocity = v;
            if (v != Vector2.zero) position += v * dt;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        /// <summary>The world box around the collider (its center).</summary>
        public Bounds bounds => new Bounds(WorldShape().center);

        internal struct Shape
        {
            public bool circle;
            public Vector2 center, half;
            public float radius, angle;
        }

        internal virtual Shape WorldShape() => new Shape { circle = true, center = transform.TransformPoint(offset) };

        internal static bool Overlap(Shape a, Shape b)
        {
            if (a.circle && b.circle) return (a.center - b.center).magnitude <= a.radius + b.radius;
            if (a.circle) return CircleBox(a, b);
            if (b.circle) return CircleBox(b, a);
            return !Separated(a, b, a.angle) && !Separated(a, b, a.angle + Mathf.PI / 2)
                && !Separated(a, b, b.angle) && !Separated(a, b, b.angle + Mathf.PI / 2);
        }

        static bool CircleBox(Shape c, Shape box)
        {
            Vector2 d = c.center - box.center;
            float cos = Mathf.Cos(-box.angle), sin = Mathf.Sin(-box.angle);
            var local = new Vector2(d.x * cos - d.y * sin, d.x * sin + d.y * cos);
            var nearest = new Vector2(Mathf.Clamp(local.x, -box.half.x, box.half.x), Mathf.Clamp(local.y, -box.half.y, box.half.y));
            return (local - nearest).magnitude <= c.radius;
        }

        static bool Separated(Shape a, Shape b, float axisAngle)
        {
            var axis = new Vector2(Mathf.Cos(axisAngle), Mathf.Sin(axisAngle));
            float d = Mathf.Abs(Vector2.Dot(b.center - a.center, axis));
            return d > Extent(a, axis) + Extent(b, axis);
        }

        static float Extent(Shape s, Vector2 axis)
        {
            var ux = new Vector2(Mathf.Cos(s.angle), Mathf.Sin(s.angle));
            var uy = new Vector2(-ux.y, ux.x);
            return s.half.x * Mathf.Abs(Vector2.Dot(ux, axis)) + s.half.y * Mathf.Abs(Vector2.Dot(uy, axis));
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Shape WorldShape()
        {
            Vector3 scale = transform.lossyScale;
            return new Shape
            {
                center = transform.TransformPoint(offset),
                half = new Vector2(Mathf.Abs(size.x * scale.x) / 2, Mathf.Abs(size.y * scale.y) / 2),
                angle = transform.rotation.eulerAngles.z * Mathf.Deg2Rad,
            };
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Shape WorldShape()
        {
            Vector3 scale = transform.lossyScale;
            return new Shape { circle = true, center = transform.TransformPoint(offset), radius = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)) };
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();

        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        internal static void Clear() => touching.Clear();

        static List<Collider2D> LiveColliders()
        {
            var list = new List<Collider2D>();
            foreach (Collider2D col in PlayerLoop.LiveComponents<Collider2D>())
                if (col.enabled && col.gameObject.activeInHierarchy) list.Add(col);
            return list;
        }

        /// <summary>One fixed step: bodies move, then each trigger pair that starts to overlap is told once.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in PlayerLoop.LiveComponents<Rigidbody2D>())
                if (rb.simulated && rb.gameObject.activeInHierarchy) rb.Step(dt);
            List<Collider2D> cols = LiveColliders();
            var shapes = cols.ConvertAll(c => c.WorldShape());
            var bodies = cols.ConvertAll(c => c.attachedRigidbody);
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (!(ra != null && ra.simulated) && !(rb != null && rb.simulated)) continue;
                    if (ra != null && ra == rb) continue;
                    if (ra != null && !ra.simulated || rb != null && !rb.simulated) continue;
                    if (!Collider2D.Overlap(shapes[i], shapes[j])) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a.GetInstanceID(), b.GetInstanceID()) : (b.GetInstanceID(), a.GetInstanceID());
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((a, b));
                }
            touching.Clear();
            touching.UnionWith(now);
            foreach (var (a, b) in entered)
            {
                if (a == null || b == null || !a.enabled || !b.enabled) continue;
                PlayerLoop.SendToScripts(a.gameObject, "OnTriggerEnter2D", b);
                if (a == null || b == null || !a.enabled || !b.enabled) continue;
                PlayerLoop.SendToScripts(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        /// <summary>The first live collider on a layer of the mask that the circle touches (not one on a body out of the simulation).</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            var circle = new Collider2D.Shape { circle = true, center = point, radius = radius };
            foreach (Collider2D c in LiveColliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && !(c.attachedRigidbody is Rigidbody2D rb && !rb.simulated)
                    && Collider2D.Overlap(circle, c.WorldShape())) return c;
            return null;
        }
    }
}
