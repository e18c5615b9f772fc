// Stand-in for Unity's 2D physics: BoxCollider2D and CircleCollider2D in world space (scaled by lossy scale, no
// rotation), Physics2D.OverlapCircleAll, and each frame the trigger (Enter/Stay/Exit) and collision (Enter)
// messages between overlapping colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal Vector2 WorldCenter { get { return transform.TransformPoint(offset); } }
        internal Vector2 Scale
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        internal Vector2 HalfSize { get { Vector2 s = Scale; return new Vector2(size.x * s.x / 2f, size.y * s.y / 2f); } }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { Vector2 s = Scale; return radius * Math.Max(s.x, s.y); } }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal { get; internal set; }
    }

    /// <summary>A collision as seen by one side: collider/gameObject/transform are the other object's.</summary>
    public class Collision2D
    {
        internal ContactPoint2D m_Contact;

        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
        /// <summary>
        /// The index is ignored and the single stored contact is returned for any value, unlike
        /// Unity, which reads the contact at that index from the collision's contact list.
        /// </summary>
        public ContactPoint2D GetContact(int index) { return m_Contact; }
    }

    public static class Physics2D
    {
        /// <summary>A collider's world shape: centre, and half size (box) or radius (circle, in half.x).</summary>
        struct Shape
        {
            public Vector2 centre;
            public Vector2 half;
            public bool circle;
        }

        static Shape ShapeOf(Collider2D c)
        {
            return c is CircleCollider2D circle
                ? new Shape { centre = c.WorldCenter, half = new Vector2(circle.WorldRadius, 0f), circle = true }
                : new Shape { centre = c.WorldCenter, half = ((BoxCollider2D)c).HalfSize };
        }

        static bool Overlaps(Shape s, Vector2 p, float r)
        {
            if (s.circle)
            {
                return (p - s.centre).magnitude <= s.half.x + r;
            }
            Vector2 closest = new Vector2(Mathf.Clamp(p.x, s.centre.x - s.half.x, s.centre.x + s.half.x), Mathf.Clamp(p.y, s.centre.y - s.half.y, s.centre.y + s.half.y));
            return (p - closest).magnitude <= r;
        }

        static readonly Dictionary<(Collider2D, Collider2D), bool> s_Touching = new Dictionary<(Collider2D, Collider2D), bool>();

        static List<Collider2D> ActiveColliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Engine.ActiveSceneObjects())
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is Collider2D col && col.enabled && !col.m_Destroyed)
                    {
                        list.Add(col);
                    }
                }
            }
            return list;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in ActiveColliders())
            {
                if (Overlaps(ShapeOf(c), point, radius))
                {
                    list.Add(c);
                }
            }
            return list.ToArray();
        }

        /// <summary>Whether a and b overlap, and the contact normal pointing from b towards a.</summary>
        static bool Overlaps(Shape a, Shape b, out Vector2 normal)
        {
            Vector2 ca = a.centre, cb = b.centre;
            normal = (ca - cb).normalized;
            if (a.circle)
            {
                return b.circle ? (ca - cb).magnitude < a.half.x + b.half.x : Overlaps(b, ca, a.half.x);
            }
            if (b.circle)
            {
                return Overlaps(a, cb, b.half.x);
            }
            float px = a.half.x + b.half.x - Math.Abs(ca.x - cb.x);
            float py = a.half.y + b.half.y - Math.Abs(ca.y - cb.y);
            if (px <= 0f || py <= 0f)
            {
                return false;
            }
            normal = px < py ? new Vector2(Math.Sign(ca.x - cb.x), 0f) : new Vector2(0f, Math.Sign(ca.y - cb.y));
            return true;
        }

        static void SendTo(Collider2D self, string message, object arg)
        {
            if (self.m_Destroyed || self.gameObject.m_Destroyed)
            {
                return;
            }
            foreach (Component c in self.gameObject.m_Components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_Destroyed)
                {
                    Engine.Send(c, message, arg);
                }
            }
        }

        static Collision2D Collision(Collider2D self, Collider2D other, Vector2 normal)
        {
            return new Collision2D { collider = other, m_Contact = new ContactPoint2D { normal = normal } };
        }

        /// <summary>Runs once per frame: sends the trigger and collision messages.</summary>
        internal static void Step()
        {
            // Any two enabled colliders on different GameObjects produce messages here, with no
            // Rigidbody2D needed, unlike Unity, where a pair with no Rigidbody2D on either side
            // reports no contact.
            List<Collider2D> cols = ActiveColliders();
            Shape[] shapes = cols.ConvertAll(ShapeOf).ToArray();
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject || !Overlaps(shapes[i], shapes[j], out Vector2 normal))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    var key = (a, b);
                    bool had = s_Touching.ContainsKey(key) || s_Touching.ContainsKey((b, a));
                    now[key] = trigger;
                    if (trigger)
                    {
                        string m = had ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                        SendTo(a, m, b);
                        SendTo(b, m, a);
                    }
                    else if (!had)
                    {
                        // Only OnCollisionEnter2D is sent for solid pairs, and the exit pass sends
                        // exits only for trigger pairs, so no OnCollisionStay2D or
                        // OnCollisionExit2D ever arrives, unlike Unity, which sends both.
                        SendTo(a, "OnCollisionEnter2D", Collision(a, b, normal));
                        SendTo(b, "OnCollisionEnter2D", Collision(b, a, -normal));
                    }
                }
            }
            foreach (var old in s_Touching)
            {
                var (a, b) = old.Key;
                if (now.ContainsKey(old.Key) || now.ContainsKey((b, a)))
                {
                    continue;
                }
                if (old.Value)
                {
                    SendTo(a, "OnTriggerExit2D", b);
                    SendTo(b, "OnTriggerExit2D", a);
                }
            }
            s_Touching.Clear();
            foreach (var kv in now)
            {
                s_Touching[kv.Key] = kv.Value;
            }
        }
    }
}
