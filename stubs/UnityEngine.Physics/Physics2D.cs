// Stand-in for Unity's Physics2D queries, RaycastHit2D and the per-frame physics step (bodies, trigger messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public Vector2 point { get; internal set; }

        public float distance { get; internal set; }

        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        /// <summary>True: a ray starting inside a collider hits it at distance 0. False: that collider is skipped.</summary>
        public static bool queriesStartInColliders = true;

        /// <summary>Every layer except Ignore Raycast (layer 2).</summary>
        private const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>The nearest enabled collider (triggers included) on an active object in the mask, within the distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D best = default;
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            // A zero direction asks only for a collider holding the origin.
            float dx = len < 1e-9f ? 0f : direction.x / len, dy = len < 1e-9f ? 0f : direction.y / len;
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in PhysicsWorld2D.LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Shape2D s = c.GetShape();
                float t;
                if (s.Contains(origin.x, origin.y))
                {
                    if (!queriesStartInColliders)
                    {
                        continue;
                    }
                    t = 0f;
                }
                else
                {
                    t = len < 1e-9f ? -1f : s.Entry(origin.x, origin.y, dx, dy);
                }
                if (t >= 0f && t <= distance && t < bestT)
                {
                    bestT = t;
                    best = new RaycastHit2D { collider = c, distance = t, point = new Vector2(origin.x + dx * t, origin.y + dy * t) };
                }
            }
            return best;
        }
    }

    /// <summary>
    /// The physics step, run by the player loop once per frame: moves the bodies, then finds the
    /// overlapping collider pairs and sends OnTriggerEnter2D / Stay2D / Exit2D.
    /// </summary>
    internal static class PhysicsWorld2D
    {
        internal const float Gravity = -9.81f;

        private static readonly List<Collider2D> colliders = new List<Collider2D>();
        private static readonly List<Component> bodies = new List<Component>();
        private static Dictionary<(int, int), (Collider2D, Collider2D)> touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        static PhysicsWorld2D()
        {
            EngineLoop.FrameUpdaters.Add(Step);
        }

        internal static void RegisterCollider(Collider2D c) => colliders.Add(c);

        internal static void RegisterBody(Component body) => bodies.Add(body);

        internal static List<Collider2D> LiveColliders()
        {
            colliders.RemoveAll(IsGone);
            return colliders.FindAll(c => c.IsLive);
        }

        /// <summary>Destroyed, or on a destroyed object; not-yet-attached components stay listed.</summary>
        private static bool IsGone(Component c) => c.destroyed || (c.owner != null && c.owner.destroyed);

        internal static void Move(Transform t, float dx, float dy, float dz)
        {
            if (dx != 0f || dy != 0f || dz != 0f)
            {
                Vector3 p = t.position;
                t.position = new Vector3(p.x + dx, p.y + dy, p.z + dz);
            }
        }

        private static void Step()
        {
            // Here bodies move once per rendered frame by Time.deltaTime, unlike Unity, which
            // steps 2D physics in fixed steps of Time.fixedDeltaTime, zero or several times a
            // frame.
            float dt = Time.deltaTime;
            bodies.RemoveAll(IsGone);
            foreach (Component b in bodies.ToArray())
            {
                if (!b.destroyed && b.owner != null && b.owner.activeInHierarchy)
                {
                    (b as Rigidbody2D)?.Integrate(dt);
                    (b as Rigidbody)?.Integrate(dt);
                }
            }
            StepTriggers();
        }

        private static void StepTriggers()
        {
            List<Collider2D> live = LiveColliders();
            var shapes = new Shape2D[live.Count];
            var rigid = new Rigidbody2D[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                shapes[i] = live[i].GetShape();
                Rigidbody2D rb = live[i].attachedRigidbody;
                rigid[i] = rb != null && rb.simulated ? rb : null;
            }
            var now = new Dictionary<(int, int), (Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    bool anyBody = rigid[i] != null || rigid[j] != null;
                    bool sameBody = rigid[i] != null && ReferenceEquals(rigid[i], rigid[j]);
                    // Only pairs where one collider is a trigger are gathered. Solid colliders
                    // here never push bodies apart or get OnCollisionEnter2D, unlike Unity, which
                    // resolves contacts between non-trigger colliders when a dynamic body is
                    // involved.
                    if ((live[i].isTrigger || live[j].isTrigger) && anyBody && !sameBody && Shape2D.Overlap(shapes[i], shapes[j]))
                    {
                        now[(live[i].GetInstanceID(), live[j].GetInstanceID())] = (live[i], live[j]);
                    }
                }
            }
            Dictionary<(int, int), (Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach (KeyValuePair<(int, int), (Collider2D a, Collider2D b)> p in before)
            {
                if (!now.ContainsKey(p.Key))
                {
                    Send(p.Value.a, p.Value.b, "OnTriggerExit2D");
                    Send(p.Value.b, p.Value.a, "OnTriggerExit2D");
                }
            }
            foreach (KeyValuePair<(int, int), (Collider2D a, Collider2D b)> p in now)
            {
                (Collider2D a, Collider2D b) = p.Value;
                if (a == null || b == null)
                {
                    continue;
                }
                string message = before.ContainsKey(p.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a, b, message);
                if (a != null)
                {
                    Send(b, a, message);
                }
            }
        }

        /// <summary>Sends the message, with the other collider, to the collider's object and to its body's object if different.</summary>
        private static void Send(Collider2D self, Collider2D other, string message)
        {
            if (self == null || self.gameObject == null)
            {
                return;
            }
            GameObject target = self.gameObject;
            target.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != target)
            {
                rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
