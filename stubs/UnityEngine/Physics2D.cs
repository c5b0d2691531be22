// Stand-in for the Unity engine's 2D physics, plain: bodies keep their settings and move by their
// velocity each fixed step; colliders keep their shape; contacts come from Host.Touch; queries
// answer from the colliders' bounds and layers. No solver: no gravity, no drag, no collision
// response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        Vector2 linear;
        float angular;
        public float gravityScale = 1f;
        public float mass = 1f;
        float? angle;          // the body's own angle in degrees, not wrapped, as the engine keeps it

        /// <summary>Velocity in units per second.</summary>
        public Vector2 velocity
        {
            get { return linear; }
            set { linear = value; }
        }

        /// <summary>Angular velocity in degrees per second, counter-clockwise.</summary>
        public float angularVelocity
        {
            get { return angular; }
            set { angular = value; }
        }

        public Vector2 position { get { return transform.position; } }

        /// <summary>
        /// The body's angle in degrees. Like the engine's, it is not wrapped to 0..360: a body turned
        /// from 0 to -10 degrees answers -10, and one that spun twice answers 720.
        /// </summary>
        public float rotation
        {
            get
            {
                float z = transform.eulerAngles.z;
                float a = angle ?? 0f;
                angle = a + Mathf.DeltaAngle(a, z);
                return angle.Value;
            }
            set
            {
                angle = value;
                Vector3 e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(e.x, e.y, value);
            }
        }

        /// <summary>The centre of mass in the body's local space: the area-weighted centre of its colliders.</summary>
        public Vector2 centerOfMass
        {
            get
            {
                var shapes = Shapes();
                float total = shapes.Sum(s => s.area);
                if (total <= 0f) return Vector2.zero;
                Vector2 sum = Vector2.zero;
                foreach (var s in shapes) sum += s.centre * s.area;
                return transform.InverseTransformPoint(sum / total);
            }
        }

        public Vector2 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

        /// <summary>
        /// The rotational inertia about the centre of mass, from the colliders' bounds (boxes and
        /// circles, with mass shared by area). A body without colliders counts as a unit box.
        /// </summary>
        public float inertia
        {
            get
            {
                var shapes = Shapes();
                float total = shapes.Sum(s => s.area);
                if (total <= 0f) return mass / 6f;
                Vector2 com = worldCenterOfMass;
                float i = 0f;
                foreach (var s in shapes)
                {
                    float m = mass * s.area / total;
                    i += m * s.unitInertia + m * (s.centre - com).sqrMagnitude;
                }
                return i > 0f ? i : mass / 6f;
            }
        }

        List<(float area, Vector2 centre, float unitInertia)> Shapes()
        {
            var list = new List<(float, Vector2, float)>();
            foreach (Collider2D c in GetComponentsInChildren<Collider2D>())
            {
                if (!c.enabled || c.attachedRigidbody != this) continue;
                Bounds b = c.Shape();
                float w = b.size.x, h = b.size.y;
                if (c is CircleCollider2D)
                {
                    float r = w / 2f;
                    list.Add(((float)Math.PI * r * r, b.center, r * r / 2f));
                }
                else list.Add((w * h, b.center, (w * w + h * h) / 12f));
            }
            return list;
        }

        // ---- forces ----

        /// <summary>Force: velocity changes by F/m times the fixed step at once; impulse: by F/m.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }

        /// <summary>A force in the body's own axes, turned by its angle.</summary>
        public void AddRelativeForce(Vector2 relativeForce)
        {
            AddForce(Turn(relativeForce, rotation));
        }

        /// <summary>Torque in N·m, counter-clockwise: angular velocity changes by τ/I (in degrees) times the fixed step.</summary>
        public void AddTorque(float torque)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            float i = inertia;
            if (i <= 0f) return;
            float change = torque / i * Mathf.Rad2Deg;
            angularVelocity += change * Time.fixedDeltaTime;
        }

        static Vector2 Turn(Vector2 v, float degrees)
        {
            double r = degrees * Math.PI / 180.0;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        // ---- the step ----

        internal static void StepAll(float dt)
        {
            foreach (Rigidbody2D b in Host.components.OfType<Rigidbody2D>().ToArray())
            {
                if (!b || !b.gameObject.activeInHierarchy) continue;
                if (b.bodyType == RigidbodyType2D.Static) continue;

                if (b.linear.x != 0f || b.linear.y != 0f) b.transform.position += (Vector3)(b.linear * dt);

                if (b.angular != 0f)
                {
                    float a = b.rotation;
                    b.transform.Rotate(0f, 0f, b.angular * dt, Space.World);
                    b.angle = a + b.angular * dt;
                }
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        /// <summary>The axis-aligned box around the collider in world space; empty when disabled or inactive.</summary>
        public Bounds bounds { get { return enabled && gameObject.activeInHierarchy ? Shape() : new Bounds(); } }

        internal virtual Bounds Shape() { return new Bounds(transform.TransformPoint(offset), Vector3.zero); }

        /// <summary>The box around these local points, offset and carried to world space.</summary>
        internal Bounds Around(IEnumerable<Vector2> local)
        {
            bool any = false;
            float x0 = 0f, y0 = 0f, x1 = 0f, y1 = 0f, z = transform.position.z;
            foreach (Vector2 p in local)
            {
                Vector3 w = transform.TransformPoint(p + offset);
                if (!any) { x0 = x1 = w.x; y0 = y1 = w.y; any = true; continue; }
                x0 = Math.Min(x0, w.x); x1 = Math.Max(x1, w.x);
                y0 = Math.Min(y0, w.y); y1 = Math.Max(y1, w.y);
            }
            if (!any) return new Bounds(transform.TransformPoint(offset), Vector3.zero);
            return new Bounds(new Vector3((x0 + x1) / 2f, (y0 + y1) / 2f, z), new Vector3(x1 - x0, y1 - y0, 0f));
        }

        internal static bool IsLive(Collider2D c) { return c && c.enabled && c.gameObject.activeInHierarchy; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Bounds Shape()
        {
            float x = size.x / 2f, y = size.y / 2f;
            return Around(new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) });
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Bounds Shape()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * System.Math.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            return new Bounds(transform.TransformPoint(offset), new Vector3(2f * r, 2f * r, 0f));
        }
    }

    /// <summary>A collider of one or more closed paths of local points; a new one is a unit square.</summary>
    public class PolygonCollider2D : Collider2D
    {
        readonly List<Vector2[]> paths = new List<Vector2[]>
        {
            new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) },
        };

        /// <summary>The points of the first path; setting it leaves a single path.</summary>
        public Vector2[] points
        {
            get { return paths.Count > 0 ? (Vector2[])paths[0].Clone() : new Vector2[0]; }
            set { paths.Clear(); paths.Add(value == null ? new Vector2[0] : (Vector2[])value.Clone()); }
        }

        internal override Bounds Shape() { return Around(paths.SelectMany(p => p)); }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public ContactPoint2D[] contacts { get; }

        internal Collision2D(Collider2D other, Collider2D self)
        {
            collider = other;
            Vector2 a = self.transform.position, b = other.transform.position;
            contacts = new[] { new ContactPoint2D { point = (a + b) / 2f } };
        }

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    /// <summary>What a ray query found; converts to true when it hit something.</summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) Host.ignored.Add((collider1, collider2));
            else { Host.ignored.Remove((collider1, collider2)); Host.ignored.Remove((collider2, collider1)); }
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) { return Host.Ignored(collider1, collider2); }

        // ---- queries ----

        internal static void ResetStandIn()
        {
            gravity = new Vector2(0f, -9.81f);
        }

        /// <summary>The live colliders a query may find, in creation order: enabled, on an active object, on a layer in the mask.</summary>
        static IEnumerable<Collider2D> Candidates(int layerMask)
        {
            foreach (Component c in Host.components.ToArray())
            {
                if (!(c is Collider2D col) || !Collider2D.IsLive(col)) continue;
                if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
                yield return col;
            }
        }

        internal static bool Contains(Bounds b, Vector2 p)
        {
            Vector3 lo = b.min, hi = b.max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y;
        }

        static bool InArea(Bounds b, Vector2 a, Vector2 c)
        {
            Vector3 lo = b.min, hi = b.max;
            return lo.x <= Math.Max(a.x, c.x) && hi.x >= Math.Min(a.x, c.x) && lo.y <= Math.Max(a.y, c.y) && hi.y >= Math.Min(a.y, c.y);
        }

        static bool InCircle(Bounds b, Vector2 p, float radius)
        {
            Vector3 lo = b.min, hi = b.max;
            float dx = Math.Max(Math.Max(lo.x - p.x, 0f), p.x - hi.x);
            float dy = Math.Max(Math.Max(lo.y - p.y, 0f), p.y - hi.y);
            return dx * dx + dy * dy <= radius * radius;
        }

        /// <summary>The first collider whose bounds meet the box with corners pointA and pointB.</summary>
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers)
        {
            return Candidates(layerMask).FirstOrDefault(c => InArea(c.Shape(), pointA, pointB));
        }

        /// <summary>The first collider whose bounds come within radius of point.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Candidates(layerMask).FirstOrDefault(c => InCircle(c.Shape(), point, radius));
        }

        /// <summary>
        /// The nearest collider whose bounds the ray meets within distance. A ray that starts inside
        /// a collider hits it at distance 0, at the origin.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D best = default(RaycastHit2D);
            foreach (RaycastHit2D hit in Hits(origin, direction, distance, layerMask))
                if (!best || hit.distance < best.distance) best = hit;
            return best;
        }

        static IEnumerable<RaycastHit2D> Hits(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            if (distance < 0f) distance = 0f;
            Vector2 dir = direction.sqrMagnitude > 0f ? direction.normalized : Vector2.zero;
            foreach (Collider2D c in Candidates(layerMask).ToArray())
            {
                Bounds b = c.Shape();
                if (Contains(b, origin))
                {
                    yield return new RaycastHit2D { collider = c, point = origin, distance = 0f };
                    continue;
                }
                if (dir.sqrMagnitude == 0f) continue;
                if (Enter(b, origin, dir, out float t) && t <= distance)
                {
                    yield return new RaycastHit2D { collider = c, point = origin + dir * t, distance = t };
                }
            }
        }

        // Where a ray from outside enters an axis-aligned box (slab test).
        static bool Enter(Bounds b, Vector2 o, Vector2 d, out float t)
        {
            Vector3 lo = b.min, hi = b.max;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            t = 0f;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                float la = axis == 0 ? lo.x : lo.y, ha = axis == 0 ? hi.x : hi.y;
                if (da == 0f)
                {
                    if (oa < la || oa > ha) return false;
                    continue;
                }
                float t1 = (la - oa) / da, t2 = (ha - oa) / da;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmax < 0f || tmin < 0f) return false;
            t = tmin;
            return true;
        }
    }
}
