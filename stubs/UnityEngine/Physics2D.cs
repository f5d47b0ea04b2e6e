// Stand-in for Unity's 2D physics (the engine is not on this machine): Physics2D queries, trigger
// contacts, the 2D colliders and Rigidbody2D, written from the calls the game's scripts make.
// Every collider is a polygon in world space under its transform (a box from size and offset, a
// capsule taken as its box, a polygon from its points and offset). Queries are computed for real on
// those polygons; Simulate only reports trigger contacts, nothing is moved.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider2D collider { get; internal set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The shape's corners in local space, before the offset.</summary>
        internal virtual Vector2[] LocalShape()
        {
            return new Vector2[0];
        }

        internal Vector2[] WorldPoints()
        {
            var local = LocalShape();
            var world = new Vector2[local.Length];
            for (int i = 0; i < local.Length; i++)
                world[i] = transform.TransformPoint(local[i] + offset);
            return world;
        }

        public Bounds bounds
        {
            get
            {
                var pts = WorldPoints();
                if (pts.Length == 0)
                    return new Bounds(transform.position, Vector3.zero);
                Vector2 min = pts[0], max = pts[0];
                foreach (var p in pts)
                {
                    min = new Vector2(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
                    max = new Vector2(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
                }
                return new Bounds((min + max) / 2, max - min);
            }
        }

        internal static Vector2[] Box(Vector2 size)
        {
            float x = size.x / 2, y = size.y / 2;
            return new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2[] LocalShape()
        {
            return Box(size);
        }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.5f, 1);

        internal override Vector2[] LocalShape()
        {
            return Box(size);
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override Vector2[] LocalShape()
        {
            return points ?? new Vector2[0];
        }
    }

    public class Rigidbody2D : Component
    {
        public float drag;
        public float angularDrag = 0.05f;

        // Nothing is moved by a force or a torque.
        public void AddForce(Vector2 force)
        {
        }

        public void AddTorque(float torque)
        {
        }
    }

    public static class Physics2D
    {
        // Pairs (instance ids, smaller first) that overlapped at the previous Simulate.
        private static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        /// <summary>
        /// The first collider touched by a circle moved from origin along direction. The contact is
        /// where the centre first reaches the polygon grown by the radius: edges pushed out by the
        /// radius and circles around the corners.
        /// </summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            var best = new RaycastHit2D();
            float bestT = float.MaxValue;
            foreach (var c in Live(layerMask))
            {
                var poly = c.WorldPoints();
                if (poly.Length == 0)
                    continue;
                float t = DistanceToPolygon(origin, poly) <= radius ? 0 : float.MaxValue;
                for (int i = 0; i < poly.Length && t > 0; i++)
                {
                    Vector2 a = poly[i], b = poly[(i + 1) % poly.Length];
                    Vector2 e = b - a;
                    Vector2 n = new Vector2(-e.y, e.x).normalized * radius;
                    t = Mathf.Min(t, RaySegment(origin, dir, a + n, b + n));
                    t = Mathf.Min(t, RaySegment(origin, dir, a - n, b - n));
                    t = Mathf.Min(t, RayCircle(origin, dir, a, radius));
                }
                if (t <= distance && t < bestT)
                {
                    bestT = t;
                    best = new RaycastHit2D { collider = c, distance = t, point = ClosestOnBoundary(origin + dir * t, poly) };
                }
            }
            return best;
        }

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask)
        {
            int n = 0;
            foreach (var c in Live(layerMask))
            {
                var poly = c.WorldPoints();
                if (n < results.Length && poly.Length > 0 && DistanceToPolygon(point, poly) <= radius)
                    results[n++] = c;
            }
            return n;
        }

        /// <summary>The box has the given size, centred on point and turned by angle degrees.</summary>
        public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask)
        {
            float rad = angle * Mathf.Deg2Rad, cos = Mathf.Cos(rad), sin = Mathf.Sin(rad);
            var box = Collider2D.Box(size);
            for (int i = 0; i < box.Length; i++)
                box[i] = point + new Vector2(box[i].x * cos - box[i].y * sin, box[i].x * sin + box[i].y * cos);
            int n = 0;
            foreach (var c in Live(layerMask))
                if (n < results.Length && Overlap(box, c.WorldPoints()))
                    results[n++] = c;
            return n;
        }

        /// <summary>
        /// Sends OnTriggerEnter2D(other) to both objects of each pair that overlaps now and did not
        /// at the previous call, where one collider is a trigger and one object has a Rigidbody2D.
        /// </summary>
        public static void Simulate(float step)
        {
            var all = Live(~0);
            var polys = new Vector2[all.Count][];
            var hasBody = new bool[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                polys[i] = all[i].WorldPoints();
                hasBody[i] = all[i].GetComponent<Rigidbody2D>() != null;
            }

            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (!(a.isTrigger || b.isTrigger) || !(hasBody[i] || hasBody[j]) || a.gameObject == b.gameObject)
                        continue;
                    if (!Overlap(polys[i], polys[j]))
                        continue;
                    int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                    var key = ia < ib ? (ia, ib) : (ib, ia);
                    now.Add(key);
                    if (!touching.Contains(key))
                        entered.Add((a, b));
                }
            }
            touching = now;

            foreach (var (a, b) in entered)
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
        }

        // Enabled colliders on active objects whose layer is in the mask.
        private static List<Collider2D> Live(int layerMask)
        {
            var list = new List<Collider2D>();
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
                if (c != null && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
                    list.Add(c);
            return list;
        }

        // Every collider the segment from origin (length distance) enters, nearest first; a ray
        // starting inside a collider hits it at the origin.
        private static List<RaycastHit2D> RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Live(layerMask))
            {
                var poly = c.WorldPoints();
                if (poly.Length == 0)
                    continue;
                if (Inside(origin, poly))
                {
                    hits.Add(new RaycastHit2D { collider = c, point = origin, distance = 0 });
                    continue;
                }
                float best = float.MaxValue;
                for (int i = 0; i < poly.Length; i++)
                    best = Mathf.Min(best, RaySegment(origin, dir, poly[i], poly[(i + 1) % poly.Length]));
                if (best <= distance)
                    hits.Add(new RaycastHit2D { collider = c, point = origin + dir * best, distance = best });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits;
        }

        private static float Cross(Vector2 a, Vector2 b)
        {
            return a.x * b.y - a.y * b.x;
        }

        // Distance along the unit direction dir from o to segment ab, or MaxValue if the ray misses it.
        private static float RaySegment(Vector2 o, Vector2 dir, Vector2 a, Vector2 b)
        {
            Vector2 e = b - a;
            float den = Cross(dir, e);
            if (Mathf.Abs(den) < 1e-9f)
                return float.MaxValue;
            float t = Cross(a - o, e) / den, u = Cross(a - o, dir) / den;
            return t >= 0 && u >= 0 && u <= 1 ? t : float.MaxValue;
        }

        // Distance along the unit direction dir from o (outside the circle) to the circle, or MaxValue.
        private static float RayCircle(Vector2 o, Vector2 dir, Vector2 centre, float radius)
        {
            Vector2 m = o - centre;
            float b = Vector2.Dot(m, dir), c = Vector2.Dot(m, m) - radius * radius;
            float disc = b * b - c;
            if (disc < 0 || dir.sqrMagnitude == 0)
                return float.MaxValue;
            float t = -b - Mathf.Sqrt(disc);
            return t >= 0 ? t : float.MaxValue;
        }

        private static bool SegmentsCross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float d1 = Cross(b - a, c - a), d2 = Cross(b - a, d - a);
            float d3 = Cross(d - c, a - c), d4 = Cross(d - c, b - c);
            return d1 * d2 <= 0 && d3 * d4 <= 0
                && Mathf.Min(a.x, b.x) <= Mathf.Max(c.x, d.x) && Mathf.Min(c.x, d.x) <= Mathf.Max(a.x, b.x)
                && Mathf.Min(a.y, b.y) <= Mathf.Max(c.y, d.y) && Mathf.Min(c.y, d.y) <= Mathf.Max(a.y, b.y);
        }

        // Even-odd point-in-polygon test; works for concave polygons.
        private static bool Inside(Vector2 p, Vector2[] poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                if ((poly[i].y > p.y) != (poly[j].y > p.y)
                    && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            }
            return inside;
        }

        private static Vector2 ClosestOnSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 e = b - a;
            float len = Vector2.Dot(e, e);
            float t = len > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, e) / len) : 0;
            return a + e * t;
        }

        private static Vector2 ClosestOnBoundary(Vector2 p, Vector2[] poly)
        {
            Vector2 best = poly[0];
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 q = ClosestOnSegment(p, poly[i], poly[(i + 1) % poly.Length]);
                if ((q - p).sqrMagnitude < (best - p).sqrMagnitude)
                    best = q;
            }
            return best;
        }

        // 0 inside the polygon, otherwise the distance to its outline.
        private static float DistanceToPolygon(Vector2 p, Vector2[] poly)
        {
            return Inside(p, poly) ? 0 : (ClosestOnBoundary(p, poly) - p).magnitude;
        }

        // Solid polygons overlap when two edges cross or one holds a corner of the other.
        private static bool Overlap(Vector2[] a, Vector2[] b)
        {
            if (a.Length == 0 || b.Length == 0)
                return false;
            for (int i = 0; i < a.Length; i++)
                for (int j = 0; j < b.Length; j++)
                    if (SegmentsCross(a[i], a[(i + 1) % a.Length], b[j], b[(j + 1) % b.Length]))
                        return true;
            return Inside(a[0], b) || Inside(b[0], a);
        }
    }
}
