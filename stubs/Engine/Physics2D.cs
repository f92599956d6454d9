// Stand-in for the engine's 2D physics, plain but real: colliders placed in world space by their
// object's position, scale and z angle; bodies that fall under gravity and land on the top of
// solid colliders; rays; and trigger enter and exit messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>World-space outline: a closed box, or an open chain for an edge.</summary>
        internal virtual Vector2[] WorldPoints() { return new Vector2[0]; }

        internal virtual bool Closed { get { return true; } }

        internal Vector2[] Box(Vector2 center, Vector2 size)
        {
            Vector2[] corners =
            {
                center + new Vector2(-size.x / 2, -size.y / 2), center + new Vector2(size.x / 2, -size.y / 2),
                center + new Vector2(size.x / 2, size.y / 2), center + new Vector2(-size.x / 2, size.y / 2)
            };
            return corners.Select(c => (Vector2)transform.TransformPoint(c)).ToArray();
        }

        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody2D>() != null) return t.GetComponent<Rigidbody2D>();
            return null;
        }

        internal bool Live { get { return !destroyed && enabled && gameObject.inScene && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        /// <summary>A new box takes the sprite's size.</summary>
        internal override void OnAttach()
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr != null && sr.sprite != null) size = sr.sprite.bounds.size;
        }

        internal override Vector2[] WorldPoints() { return Box(offset, size); }
    }

    /// <summary>The sprite's rectangle.</summary>
    public class PolygonCollider2D : Collider2D
    {
        /// <summary>
        /// Unity traces the sprite's visible outline, while this stub always uses the bounds
        /// rectangle, or a 1 by 1 box when there is no sprite.
        /// </summary>
        internal override Vector2[] WorldPoints()
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            Vector2 size = sr != null && sr.sprite != null ? (Vector2)sr.sprite.bounds.size : new Vector2(1, 1);
            return Box(Vector2.zero, size);
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        Vector2[] edgePoints = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

        /// <summary>The getter returns a copy and the setter copies.</summary>
        public Vector2[] points
        {
            get { return (Vector2[])edgePoints.Clone(); }
            set { edgePoints = (Vector2[])value.Clone(); }
        }

        internal override bool Closed { get { return false; } }

        internal override Vector2[] WorldPoints()
        {
            return edgePoints.Select(p => (Vector2)transform.TransformPoint(p)).ToArray();
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f;
        /// <summary>How far a body may step up onto a surface in one step (a slope's rise).</summary>
        const float StepUp = 0.3f;

        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        static List<Collider2D> Colliders()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (GameObject go in Engine.SceneObjects())
                foreach (Component c in go.components)
                    if (c is Collider2D && ((Collider2D)c).Live) all.Add((Collider2D)c);
            return all;
        }

        /// <summary>One physics step: gravity, motion, landing, then trigger messages.</summary>
        internal static void Simulate(float dt)
        {
            List<Collider2D> colliders = Colliders();
            foreach (GameObject go in Engine.SceneObjects())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null && go.activeInHierarchy) Move(body, colliders, dt);
            }
            Triggers(colliders);
        }

        /// <summary>
        /// Bodies only fall and land on colliders' tops. Unlike Unity, there is no mass, drag or
        /// bounce and no contact with walls or ceilings, and a rising body passes through
        /// everything.
        /// </summary>
        static void Move(Rigidbody2D body, List<Collider2D> colliders, float dt)
        {
            body.velocity = new Vector2(body.velocity.x, body.velocity.y + Gravity * body.gravityScale * dt);
            Transform t = body.transform;
            Collider2D own = colliders.FirstOrDefault(c => c.gameObject == body.gameObject && !c.isTrigger);
            float before = own != null ? Bottom(own) : t.position.y;
            t.position = t.position + (Vector3)(body.velocity * dt);
            if (body.velocity.y > 0) return;

            float after = own != null ? Bottom(own) : t.position.y;
            // A top that has come into the body's lower half pushes it out upwards, as the engine does.
            float middle = own != null ? own.WorldPoints().Average(p => p.y) : after;
            float x = t.position.x;
            float? landing = null;
            foreach (Collider2D c in colliders)
            {
                if (c.isTrigger || c.Body() == body) continue;
                float? top = TopAt(c, x);
                if (top.HasValue && (before >= top.Value - StepUp || middle > top.Value) && after <= top.Value && (!landing.HasValue || top.Value > landing.Value))
                    landing = top;
            }
            if (!landing.HasValue) return;
            t.position = t.position + new Vector3(0, landing.Value - after, 0);
            body.velocity = new Vector2(body.velocity.x, 0);
        }

        static float Bottom(Collider2D c) { return c.WorldPoints().Min(p => p.y); }

        /// <summary>The collider's top at x: a box's top edge, an edge's height there.</summary>
        static float? TopAt(Collider2D c, float x)
        {
            Vector2[] p = c.WorldPoints();
            if (c.Closed)
            {
                // A closed outline's top is its highest point over its whole x range, so a rotated
                // box behaves as flat at its highest corner, unlike Unity, which follows the
                // actual shape.
                if (x < p.Min(q => q.x) || x > p.Max(q => q.x)) return null;
                return p.Max(q => q.y);
            }
            float? top = null;
            for (int i = 0; i + 1 < p.Length; i++)
            {
                Vector2 a = p[i], b = p[i + 1];
                if (x < Math.Min(a.x, b.x) || x > Math.Max(a.x, b.x)) continue;
                float y = a.x == b.x ? Math.Max(a.y, b.y) : a.y + (b.y - a.y) * (x - a.x) / (b.x - a.x);
                if (!top.HasValue || y > top.Value) top = y;
            }
            return top;
        }

        /// <summary>
        /// The nearest collider the ray crosses within the distance, triggers included. Colliders
        /// that hold the origin are skipped.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            // Only the collider is filled in, where Unity's hit also carries point, normal,
            // distance and fraction. Unity by default also reports a collider that holds the
            // origin, which is skipped here.
            RaycastHit2D hit = new RaycastHit2D();
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 end = origin + direction * (distance / length);
            float best = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                Vector2[] p = c.WorldPoints();
                if (c.Closed && Inside(p, origin)) continue;
                foreach (float f in Crossings(p, c.Closed, origin, end))
                    if (f < best)
                    {
                        best = f;
                        hit.collider = c;
                    }
            }
            return hit;
        }

        static IEnumerable<float> Crossings(Vector2[] p, bool closed, Vector2 a, Vector2 b)
        {
            int n = closed ? p.Length : p.Length - 1;
            for (int i = 0; i < n; i++)
            {
                float? f = Cross(a, b, p[i], p[(i + 1) % p.Length]);
                if (f.HasValue) yield return f.Value;
            }
        }

        /// <summary>Where along a-b the segment c-d is crossed, 0 to 1, if it is.</summary>
        static float? Cross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            Vector2 r = b - a, s = d - c;
            float denom = r.x * s.y - r.y * s.x;
            if (Math.Abs(denom) < 1e-9f) return null;
            Vector2 ac = c - a;
            float t = (ac.x * s.y - ac.y * s.x) / denom;
            float u = (ac.x * r.y - ac.y * r.x) / denom;
            if (t < 0 || t > 1 || u < 0 || u > 1) return null;
            return t;
        }

        /// <summary>
        /// Tests the outline's axis-aligned bounds, so a point in the corner area around a rotated
        /// box counts as inside, where Unity tests the actual shape.
        /// </summary>
        static bool Inside(Vector2[] p, Vector2 q)
        {
            return q.x >= p.Min(v => v.x) && q.x <= p.Max(v => v.x) && q.y >= p.Min(v => v.y) && q.y <= p.Max(v => v.y);
        }

        /// <summary>A collider's outline this step, with its bounds and its body.</summary>
        class Shape
        {
            public Collider2D collider;
            public Vector2[] points;
            public float minX, maxX, minY, maxY;
            public Rigidbody2D body;

            public Shape(Collider2D c)
            {
                collider = c;
                points = c.WorldPoints();
                body = c.Body();
                if (points.Length == 0) return;
                minX = points.Min(v => v.x); maxX = points.Max(v => v.x);
                minY = points.Min(v => v.y); maxY = points.Max(v => v.y);
            }
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.points.Length == 0 || b.points.Length == 0) return false;
            if (a.maxX < b.minX || b.maxX < a.minX || a.maxY < b.minY || b.maxY < a.minY) return false;
            if (a.collider.Closed && b.points.Any(v => Inside(a.points, v))) return true;
            if (b.collider.Closed && a.points.Any(v => Inside(b.points, v))) return true;
            int n = a.collider.Closed ? a.points.Length : a.points.Length - 1;
            for (int i = 0; i < n; i++)
                if (Crossings(b.points, b.collider.Closed, a.points[i], a.points[(i + 1) % a.points.Length]).Any()) return true;
            return false;
        }

        /// <summary>
        /// Pairs with a trigger and a body on either side, not on the same body, that start or stop
        /// overlapping get OnTriggerEnter2D or OnTriggerExit2D on both objects.
        /// </summary>
        static void Triggers(List<Collider2D> colliders)
        {
            // No OnTriggerStay2D is sent for pairs that keep overlapping, unlike Unity, which
            // sends it each physics step.
            List<Shape> shapes = colliders.Select(c => new Shape(c)).ToList();
            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < shapes.Count; i++)
            {
                if (shapes[i].body == null) continue;
                for (int j = 0; j < shapes.Count; j++)
                {
                    Shape a = shapes[Math.Min(i, j)], b = shapes[Math.Max(i, j)];
                    if (i == j || (j < i && shapes[j].body != null)) continue;
                    if ((!a.collider.isTrigger && !b.collider.isTrigger) || a.body == b.body) continue;
                    if (Overlap(a, b)) now.Add(Tuple.Create(a.collider, b.collider));
                }
            }
            foreach (Tuple<Collider2D, Collider2D> pair in touching.Where(p => !now.Contains(p)).ToArray())
                Tell(pair, "OnTriggerExit2D");
            HashSet<Tuple<Collider2D, Collider2D>> before = touching;
            touching = now;
            foreach (Tuple<Collider2D, Collider2D> pair in now.Where(p => !before.Contains(p)).ToArray())
                Tell(pair, "OnTriggerEnter2D");
        }

        static void Tell(Tuple<Collider2D, Collider2D> pair, string message)
        {
            Send(pair.Item1.gameObject, message, pair.Item2);
            Send(pair.Item2.gameObject, message, pair.Item1);
        }

        static void Send(GameObject go, string message, Collider2D other)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                // Disabled or not yet started scripts get no trigger messages here, though Unity
                // sends trigger events to disabled MonoBehaviours too.
                if (mb != null && !mb.destroyed && mb.isEnabled && mb.started) Messages.Send(mb, message, other);
            }
        }
    }
}
