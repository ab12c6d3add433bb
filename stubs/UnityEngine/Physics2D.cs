// Stand-in for the Unity engine: 2D bodies and box colliders, with trigger and collision messages
// and line casts. No collision response.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
    }

    // An axis-aligned box at its transform.
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// The size ignores the transform's scale and rotation here, while Unity scales a box
        /// collider with its transform.
        /// </summary>
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public bool isTrigger { get; set; }
        /// <summary>
        /// Only the collider's own object is searched, unlike Unity, where the body may sit on a
        /// parent.
        /// </summary>
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
        internal Vector2 center => transform.position;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider?.transform;
        public float fraction { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f;
        internal static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
        {
            var hits = LinecastAll(start, end);
            return hits.Length > 0 ? hits[0] : default;
        }

        // Every enabled collider that the segment crosses, triggers too, nearest first.
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end)
        {
            var hits = new List<RaycastHit2D>();
            foreach (var c in Colliders())
            {
                float tMin = 0, tMax = 1;
                var h = c.size / 2;
                if (Slab(start.x, end.x, c.center.x - h.x, c.center.x + h.x, ref tMin, ref tMax)
                    && Slab(start.y, end.y, c.center.y - h.y, c.center.y + h.y, ref tMin, ref tMax))
                    hits.Add(new RaycastHit2D { collider = c, fraction = tMin });
            }
            hits.Sort((a, b) => a.fraction.CompareTo(b.fraction));
            return hits.ToArray();
        }

        static bool Slab(float a, float b, float lo, float hi, ref float tMin, ref float tMax)
        {
            float d = b - a;
            if (System.Math.Abs(d) < 1e-9f) return a >= lo && a <= hi;
            float t1 = (lo - a) / d, t2 = (hi - a) / d;
            if (t1 > t2) (t1, t2) = (t2, t1);
            tMin = System.Math.Max(tMin, t1);
            tMax = System.Math.Min(tMax, t2);
            return tMin <= tMax;
        }

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (var go in Engine.All())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is Collider2D col && col.enabled) list.Add(col);
            return list;
        }

        // Moves the bodies, then sends the messages of every overlapping pair in which one object has a body.
        internal static void Step(float dt)
        {
            foreach (var go in Engine.All())
                if (go.activeInHierarchy && go.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                {
                    body.velocity += new Vector2(0, body.gravityScale * Gravity * dt);
                    go.transform.position += (Vector3)body.velocity * dt;
                }
            var cols = Colliders();
            var now = new HashSet<(int, int)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject || (a.attachedRigidbody == null && b.attachedRigidbody == null)) continue;
                    var d = a.center - b.center;
                    if (System.Math.Abs(d.x) >= (a.size.x + b.size.x) / 2 || System.Math.Abs(d.y) >= (a.size.y + b.size.y) / 2) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        var key = a.GetInstanceID() < b.GetInstanceID() ? (a.GetInstanceID(), b.GetInstanceID()) : (b.GetInstanceID(), a.GetInstanceID());
                        now.Add(key);
                        if (!touching.Contains(key)) Both(a, b, "OnTriggerEnter2D", x => x);
                        Both(a, b, "OnTriggerStay2D", x => x);
                    }
                    else Both(a, b, "OnCollisionStay2D", x => new Collision2D { collider = x });
                }
            // Pairs that stop overlapping get no OnTriggerExit2D, and solid pairs get no
            // OnCollisionEnter2D or OnCollisionExit2D, unlike Unity, which sends them.
            touching = now;
        }

        static void Both(Collider2D a, Collider2D b, string message, System.Func<Collider2D, object> arg)
        {
            Engine.Send(a.gameObject, message, arg(b));
            Engine.Send(b.gameObject, message, arg(a));
        }
    }
}
