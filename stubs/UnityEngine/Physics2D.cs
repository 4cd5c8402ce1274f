// Stand-in for Unity's 2D physics, plain: gravity, forces, axis-aligned boxes and circles,
// push-out from solid colliders with friction, trigger messages and line casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1f;
        public float gravityScale = 1f;
        [NonSerialized] internal Vector2 force;

        public void AddForce(Vector2 f) { force += f; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The body of this object, or else of the nearest parent that has one.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal Vector2 Center
        {
            get { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
        }

        /// <summary>Half extents of the collider's axis-aligned box.</summary>
        internal abstract Vector2 Half { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Half
        {
            // Boxes always stay axis-aligned and ignore the transform's rotation. Unity rotates a
            // BoxCollider2D with its transform.
            get { Vector3 s = transform.lossyScale; return new Vector2(size.x * Math.Abs(s.x) / 2, size.y * Math.Abs(s.y) / 2); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2 Half { get { return new Vector2(Radius, Radius); } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity is a fixed constant on the y axis here. Unity's Physics2D.gravity is a settable
        /// vector that defaults to (0, -9.81).
        /// </summary>
        public const float Gravity = -9.81f;
        public const float Friction = 4f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() { touching.Clear(); }

        static List<Collider2D> Colliders()
        {
            return Engine.ActiveObjects().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
        }

        static bool Overlaps(Collider2D a, Collider2D b)
        {
            CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
            if (ca != null && cb != null) return (ca.Center - cb.Center).Length() < ca.Radius + cb.Radius;
            if (ca != null || cb != null)
            {
                CircleCollider2D c = ca ?? cb;
                Collider2D box = ca != null ? b : a;
                Vector2 p = c.Center, bc = box.Center, h = box.Half;
                Vector2 nearest = new Vector2(Math.Clamp(p.x, bc.x - h.x, bc.x + h.x), Math.Clamp(p.y, bc.y - h.y, bc.y + h.y));
                return (p - nearest).Length() < c.Radius;
            }
            Vector2 d = a.Center - b.Center;
            return Math.Abs(d.x) < a.Half.x + b.Half.x && Math.Abs(d.y) < a.Half.y + b.Half.y;
        }

        static float Length(this Vector2 v) { return (float)Math.Sqrt(v.x * v.x + v.y * v.y); }

        /// <summary>One fixed step: bodies move, dynamic ones are pushed out of solids, triggers report.</summary>
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Engine.ActiveObjects().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                if (!body.isKinematic)
                {
                    body.velocity += body.force * (dt / body.mass);
                    body.velocity.y += Gravity * body.gravityScale * dt;
                }
                body.force = Vector2.zero;
                body.transform.position += (Vector3)(body.velocity * dt);
                if (!body.isKinematic) PushOut(body, colliders, dt);
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb || !Overlaps(a, b)) continue;
                    now.Add((a, b));
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                Report(a, b, touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p)).ToList())
            {
                Report(a, b, "OnTriggerExit2D");
            }
            touching = now;
        }

        static void Report(Collider2D a, Collider2D b, string message)
        {
            if (a == null || b == null) return;
            Engine.SendMessage(a.gameObject, message, b);
            Engine.SendMessage(b.gameObject, message, a);
        }

        static void PushOut(Rigidbody2D body, List<Collider2D> colliders, float dt)
        {
            bool resting = false;
            foreach (Collider2D own in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body))
            {
                foreach (Collider2D other in colliders.Where(c => !c.isTrigger && c.attachedRigidbody != body))
                {
                    // Solid contacts treat every collider, circles included, as its axis-aligned
                    // box. Unity resolves a circle against its true round shape.
                    Vector2 d = own.Center - other.Center;
                    float overlapX = own.Half.x + other.Half.x - Math.Abs(d.x);
                    float overlapY = own.Half.y + other.Half.y - Math.Abs(d.y);
                    if (overlapX <= 1e-5f || overlapY <= 1e-5f) continue;
                    // A body that came in from above or below is stopped vertically, one that came
                    // from the side sideways; otherwise the shallower axis wins.
                    float prevY = overlapY - Math.Abs(body.velocity.y * dt);
                    float prevX = overlapX - Math.Abs(body.velocity.x * dt);
                    bool vertical = prevY <= 1e-4f ? true : prevX <= 1e-4f ? false : overlapY <= overlapX;
                    if (vertical)
                    {
                        float sign = d.y >= 0 ? 1 : -1;
                        body.transform.position += new Vector3(0, sign * overlapY);
                        if (body.velocity.y * sign < 0) body.velocity.y = 0;
                        resting |= sign > 0;
                    }
                    else
                    {
                        float sign = d.x >= 0 ? 1 : -1;
                        body.transform.position += new Vector3(sign * overlapX, 0);
                        if (body.velocity.x * sign < 0) body.velocity.x = 0;
                    }
                }
            }
            if (resting) body.velocity.x = Mathf.MoveTowards(body.velocity.x, 0, Friction * dt);
        }

        /// <summary>The first enabled solid collider on the mask's layers that the segment meets.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
        {
            // This returns the first matching collider in list order, not the one nearest to start
            // as Unity does. The default mask of -1 includes the Ignore Raycast layer, which
            // Unity's default mask leaves out. Triggers are always skipped, while Unity hits them
            // when queriesHitTriggers is on, as it is by default. Circles are tested as their
            // bounding boxes.
            foreach (Collider2D c in Colliders().Where(c => !c.isTrigger && ((1 << c.gameObject.layer) & layerMask) != 0))
            {
                Vector2 lo = c.Center - c.Half, hi = c.Center + c.Half;
                float t0 = 0, t1 = 1;
                if (Clip(start.x, end.x, lo.x, hi.x, ref t0, ref t1) && Clip(start.y, end.y, lo.y, hi.y, ref t0, ref t1))
                {
                    return new RaycastHit2D { collider = c, point = start + (end - start) * t0 };
                }
            }
            return new RaycastHit2D();
        }

        static bool Clip(float from, float to, float lo, float hi, ref float t0, ref float t1)
        {
            float d = to - from;
            if (Math.Abs(d) < 1e-9f) return from >= lo && from <= hi;
            float a = (lo - from) / d, b = (hi - from) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }
    }
}
