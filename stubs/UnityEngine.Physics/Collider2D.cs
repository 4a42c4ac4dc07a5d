// Stand-in for Unity's 2D colliders: axis-aligned boxes and circles with offset, trigger flag and bounds.
using System;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Vector2 offset;

        protected Collider2D()
        {
            PhysicsWorld2D.RegisterCollider(this);
        }

        /// <summary>The Rigidbody2D on this object or the nearest parent that has one.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Shape2D s = GetShape();
                Vector2 half = s.circle ? new Vector2(s.radius, s.radius) : s.half;
                return new Bounds(new Vector3(s.center.x, s.center.y, transform.position.z), new Vector3(half.x * 2f, half.y * 2f, 0f));
            }
        }

        /// <summary>Enabled, on an active object and not destroyed.</summary>
        internal bool IsLive => !destroyed && owner != null && enabledField && owner.activeInHierarchy;

        internal abstract Shape2D GetShape();

        /// <summary>World centre of the collider (offset scaled, rotation ignored) and the world scale.</summary>
        internal Vector2 WorldCenter(out Vector2 scale)
        {
            Vector3 s = transform.lossyScale;
            scale = new Vector2(Math.Abs(s.x), Math.Abs(s.y));
            Vector3 p = transform.position;
            return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Shape2D GetShape()
        {
            Vector2 c = WorldCenter(out Vector2 s);
            // The box stays axis-aligned whatever the rotation, and its offset is never turned,
            // unlike Unity's BoxCollider2D, which rotates with its Transform.
            return new Shape2D { center = c, half = new Vector2(Math.Abs(size.x) * s.x * 0.5f, Math.Abs(size.y) * s.y * 0.5f) };
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape2D GetShape()
        {
            Vector2 c = WorldCenter(out Vector2 s);
            return new Shape2D { center = c, circle = true, radius = Math.Abs(radius) * Math.Max(s.x, s.y) };
        }
    }

    /// <summary>A collider's world shape: a box (centre, half size) or a circle (centre, radius).</summary>
    internal struct Shape2D
    {
        public Vector2 center;
        public Vector2 half;
        public float radius;
        public bool circle;

        public bool Contains(float x, float y)
        {
            float dx = x - center.x, dy = y - center.y;
            return circle ? dx * dx + dy * dy <= radius * radius : Math.Abs(dx) <= half.x && Math.Abs(dy) <= half.y;
        }

        public static bool Overlap(Shape2D a, Shape2D b)
        {
            if (!a.circle && !b.circle)
            {
                return Math.Abs(a.center.x - b.center.x) < a.half.x + b.half.x && Math.Abs(a.center.y - b.center.y) < a.half.y + b.half.y;
            }
            if (a.circle && b.circle)
            {
                float dx = a.center.x - b.center.x, dy = a.center.y - b.center.y, r = a.radius + b.radius;
                return dx * dx + dy * dy < r * r;
            }
            Shape2D box = a.circle ? b : a, ball = a.circle ? a : b;
            float nx = ball.center.x - Math.Clamp(ball.center.x, box.center.x - box.half.x, box.center.x + box.half.x);
            float ny = ball.center.y - Math.Clamp(ball.center.y, box.center.y - box.half.y, box.center.y + box.half.y);
            return nx * nx + ny * ny < ball.radius * ball.radius;
        }

        /// <summary>Distance along a unit direction at which a ray from outside enters the shape, or -1.</summary>
        public float Entry(float px, float py, float dx, float dy)
        {
            if (circle)
            {
                float mx = px - center.x, my = py - center.y;
                float b = mx * dx + my * dy, c = mx * mx + my * my - radius * radius;
                float disc = b * b - c;
                if (disc < 0f)
                {
                    return -1f;
                }
                float t = -b - (float)Math.Sqrt(disc);
                return t >= 0f ? t : -1f;
            }
            float tMin = 0f, tMax = float.PositiveInfinity;
            if (!Slab(px, dx, center.x - half.x, center.x + half.x, ref tMin, ref tMax)
                || !Slab(py, dy, center.y - half.y, center.y + half.y, ref tMin, ref tMax))
            {
                return -1f;
            }
            return tMin;
        }

        private static bool Slab(float p, float d, float lo, float hi, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-9f)
            {
                return p >= lo && p <= hi;
            }
            float t1 = (lo - p) / d, t2 = (hi - p) / d;
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
            return tMin <= tMax;
        }
    }
}
