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
    public enum RigidbodyInterpolation2D { None, Interpolate, Extrapolate }
    public enum RigidbodySleepMode2D { NeverSleep, StartAwake, StartAsleep }
    public enum CollisionDetectionMode2D { Discrete, Continuous }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3,
        FreezeAll = 7,
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public float bounciness;

        public PhysicsMaterial2D() { name = "New Physics Material 2D"; }
        public PhysicsMaterial2D(string name) { this.name = name; }
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        Vector2 linear;
        float angular;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool simulated = true;
        public RigidbodyConstraints2D constraints;
        public float drag;
        public float angularDrag = 0.05f;
        public PhysicsMaterial2D sharedMaterial;
        public RigidbodyInterpolation2D interpolation;
        public RigidbodySleepMode2D sleepMode = RigidbodySleepMode2D.StartAwake;
        public CollisionDetectionMode2D collisionDetectionMode;
        public bool useAutoMass;
        public bool useFullKinematicContacts;
        bool sleeping;
        Vector2? movePosition;
        float? moveRotation;
        float? angle;          // the body's own angle in degrees, not wrapped, as the engine keeps it
        Vector2? centre;       // set by a script; otherwise from the colliders
        float? inertiaSet;

        /// <summary>Velocity in units per second; setting a non-zero value wakes the body.</summary>
        public Vector2 velocity
        {
            get { return linear; }
            set { linear = value; if (value.sqrMagnitude > 0f) sleeping = false; }
        }

        public Vector2 linearVelocity { get { return velocity; } set { velocity = value; } }

        /// <summary>Angular velocity in degrees per second, counter-clockwise.</summary>
        public float angularVelocity
        {
            get { return angular; }
            set { angular = value; if (value != 0f) sleeping = false; }
        }

        public float linearDamping { get { return drag; } set { drag = value; } }
        public float angularDamping { get { return angularDrag; } set { angularDrag = value; } }

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
            set
            {
                if (value) constraints |= RigidbodyConstraints2D.FreezeRotation;
                else constraints &= ~RigidbodyConstraints2D.FreezeRotation;
            }
        }

        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }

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

        /// <summary>The centre of mass in the body's local space: set, or the area-weighted centre of its colliders.</summary>
        public Vector2 centerOfMass
        {
            get
            {
                if (centre.HasValue) return centre.Value;
                var shapes = Shapes();
                float total = shapes.Sum(s => s.area);
                if (total <= 0f) return Vector2.zero;
                Vector2 sum = Vector2.zero;
                foreach (var s in shapes) sum += s.centre * s.area;
                return transform.InverseTransformPoint(sum / total);
            }
            set { centre = value; }
        }

        public Vector2 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

        /// <summary>
        /// The rotational inertia about the centre of mass: set, or from the colliders' bounds (boxes
        /// and circles, with mass shared by area). A body without colliders counts as a unit box.
        /// </summary>
        public float inertia
        {
            get
            {
                if (inertiaSet.HasValue) return inertiaSet.Value;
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
            set { inertiaSet = value; }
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
            sleeping = false;
        }

        /// <summary>A force in the body's own axes, turned by its angle.</summary>
        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(Turn(relativeForce, rotation), mode);
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            AddForce(force, mode);
            Vector2 r = position - worldCenterOfMass;
            AddTorque(r.x * force.y - r.y * force.x, mode);
        }

        /// <summary>Torque in N·m, counter-clockwise: angular velocity changes by τ/I (in degrees) times the fixed step, or by τ/I for an impulse.</summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            float i = inertia;
            if (i <= 0f) return;
            float change = torque / i * Mathf.Rad2Deg;
            angularVelocity += mode == ForceMode2D.Impulse ? change : change * Time.fixedDeltaTime;
            sleeping = false;
        }

        /// <summary>Moves the body to position in the next physics step, in place of its velocity's move.</summary>
        public void MovePosition(Vector2 position) { movePosition = position; sleeping = false; }

        /// <summary>Turns the body to angle (degrees) in the next physics step.</summary>
        public void MoveRotation(float angle) { moveRotation = angle; sleeping = false; }

        public void MoveRotation(Quaternion rotation) { MoveRotation(rotation.eulerAngles.z); }

        public Vector2 GetPoint(Vector2 point) { return transform.InverseTransformPoint(point); }
        public Vector2 GetRelativePoint(Vector2 relativePoint) { return transform.TransformPoint(relativePoint); }
        public Vector2 GetVector(Vector2 vector) { return Turn(vector, -rotation); }
        public Vector2 GetRelativeVector(Vector2 relativeVector) { return Turn(relativeVector, rotation); }

        static Vector2 Turn(Vector2 v, float degrees)
        {
            double r = degrees * Math.PI / 180.0;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        // ---- sleep ----

        /// <summary>Stops the body, as the engine does, until something wakes it.</summary>
        public void Sleep() { sleeping = true; linear = Vector2.zero; angular = 0f; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() { return sleeping; }
        public bool IsAwake() { return !sleeping; }

        // ---- contacts and points ----

        IEnumerable<Collider2D> Attached()
        {
            return GetComponentsInChildren<Collider2D>().Where(c => c.attachedRigidbody == this);
        }

        public int attachedColliderCount { get { return Attached().Count(); } }

        public bool IsTouching(Collider2D collider) { return Attached().Any(c => c.IsTouching(collider)); }

        public bool IsTouchingLayers(int layerMask = Physics2D.AllLayers) { return Attached().Any(c => c.IsTouchingLayers(layerMask)); }

        public bool OverlapPoint(Vector2 point) { return Attached().Any(c => c.OverlapPoint(point)); }

        // ---- the step ----

        internal static void StepAll(float dt)
        {
            foreach (Rigidbody2D b in Host.components.OfType<Rigidbody2D>().ToArray())
            {
                if (!b || !b.simulated || !b.gameObject.activeInHierarchy) continue;
                if (b.bodyType == RigidbodyType2D.Static) { b.movePosition = null; b.moveRotation = null; continue; }
                if (b.sleeping) continue;
                RigidbodyConstraints2D k = b.constraints;
                if ((k & RigidbodyConstraints2D.FreezePositionX) != 0) b.linear.x = 0f;
                if ((k & RigidbodyConstraints2D.FreezePositionY) != 0) b.linear.y = 0f;
                if ((k & RigidbodyConstraints2D.FreezeRotation) != 0) b.angular = 0f;

                if (b.movePosition.HasValue)
                {
                    b.position = b.movePosition.Value;
                    b.movePosition = null;
                }
                else if (b.linear.x != 0f || b.linear.y != 0f) b.transform.position += (Vector3)(b.linear * dt);

                if (b.moveRotation.HasValue)
                {
                    b.rotation = b.moveRotation.Value;
                    b.moveRotation = null;
                }
                else if (b.angular != 0f)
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
        public bool usedByEffector;
        public bool usedByComposite;
        public float density = 1f;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        /// <summary>The axis-aligned box around the collider in world space; empty when disabled or inactive.</summary>
        public Bounds bounds { get { return enabled && gameObject.activeInHierarchy ? Shape() : new Bounds(); } }

        /// <summary>The material in use: the collider's, else its body's; null means the engine's default (friction 0.4, no bounce).</summary>
        PhysicsMaterial2D Material
        {
            get
            {
                if (sharedMaterial) return sharedMaterial;
                Rigidbody2D body = attachedRigidbody;
                return body && body.sharedMaterial ? body.sharedMaterial : null;
            }
        }

        public float friction { get { PhysicsMaterial2D m = Material; return m ? m.friction : 0.4f; } }
        public float bounciness { get { PhysicsMaterial2D m = Material; return m ? m.bounciness : 0f; } }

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

        /// <summary>Whether point lies in the collider's bounds.</summary>
        public bool OverlapPoint(Vector2 point) { return IsLive(this) && Physics2D.Contains(Shape(), point); }

        /// <summary>True while a contact with collider (from Host.Touch) is on and both are live.</summary>
        public bool IsTouching(Collider2D collider)
        {
            return Host.contacts.Any(c => c.touching && !c.parted && ((c.a == this && c.b == collider) || (c.a == collider && c.b == this))
                && IsLive(this) && IsLive(collider) && !Host.Ignored(this, collider));
        }

        public bool IsTouchingLayers(int layerMask = Physics2D.AllLayers)
        {
            return Host.contacts.Any(c =>
            {
                if (!c.touching || c.parted || (c.a != this && c.b != this)) return false;
                Collider2D other = c.a == this ? c.b : c.a;
                return IsLive(this) && IsLive(other) && !Host.Ignored(this, other) && (layerMask & (1 << other.gameObject.layer)) != 0;
            });
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public float edgeRadius;
        public bool autoTiling;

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
        public bool autoTiling;

        /// <summary>The points of the first path; setting it leaves a single path.</summary>
        public Vector2[] points
        {
            get { return paths.Count > 0 ? (Vector2[])paths[0].Clone() : new Vector2[0]; }
            set { paths.Clear(); paths.Add(value == null ? new Vector2[0] : (Vector2[])value.Clone()); }
        }

        public int pathCount
        {
            get { return paths.Count; }
            set
            {
                while (paths.Count > value) paths.RemoveAt(paths.Count - 1);
                while (paths.Count < value) paths.Add(new Vector2[0]);
            }
        }

        public Vector2[] GetPath(int index) { return (Vector2[])paths[index].Clone(); }

        public void SetPath(int index, Vector2[] points)
        {
            if (index >= paths.Count) pathCount = index + 1;
            paths[index] = points == null ? new Vector2[0] : (Vector2[])points.Clone();
        }

        public void SetPath(int index, List<Vector2> points) { SetPath(index, points?.ToArray()); }

        public int GetTotalPointCount() { return paths.Sum(p => p.Length); }

        internal override Bounds Shape() { return Around(paths.SelectMany(p => p)); }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
        public Rigidbody2D otherRigidbody { get { return otherCollider ? otherCollider.attachedRigidbody : null; } }
        public float separation { get { return 0f; } }
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public ContactPoint2D[] contacts { get; }

        internal Collision2D(Collider2D other, Collider2D self)
        {
            collider = other;
            otherCollider = self;
            Vector2 a = self.transform.position, b = other.transform.position;
            Vector2 n = (a - b).normalized;
            contacts = new[] { new ContactPoint2D { point = (a + b) / 2f, normal = n, collider = other, otherCollider = self } };
        }

        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
        public Rigidbody2D otherRigidbody { get { return otherCollider.attachedRigidbody; } }
        public bool enabled { get { return true; } }
        public int contactCount { get { return contacts.Length; } }
        public ContactPoint2D GetContact(int index) { return contacts[index]; }

        public int GetContacts(ContactPoint2D[] into)
        {
            int n = Math.Min(into.Length, contacts.Length);
            Array.Copy(contacts, into, n);
            return n;
        }

        public Vector2 relativeVelocity
        {
            get
            {
                Rigidbody2D mine = otherCollider.attachedRigidbody, theirs = rigidbody;
                return (theirs ? theirs.velocity : Vector2.zero) - (mine ? mine.velocity : Vector2.zero);
            }
        }
    }

    /// <summary>What a ray query found; converts to true when it hit something.</summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Vector2 centroid { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Rigidbody2D rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
        public Transform transform { get { return collider ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        /// <summary>Whether queries find trigger colliders (the engine's default: yes).</summary>
        public static bool queriesHitTriggers = true;

        /// <summary>Whether a ray that starts inside a collider hits it at distance 0 (the engine's default: yes).</summary>
        public static bool queriesStartInColliders = true;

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
            queriesHitTriggers = true;
            queriesStartInColliders = true;
        }

        /// <summary>The live colliders a query may find, in creation order: enabled, on an active object, on a layer in the mask.</summary>
        static IEnumerable<Collider2D> Candidates(int layerMask, float minDepth, float maxDepth)
        {
            foreach (Component c in Host.components.ToArray())
            {
                if (!(c is Collider2D col) || !Collider2D.IsLive(col)) continue;
                if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
                if (col.isTrigger && !queriesHitTriggers) continue;
                float z = col.transform.position.z;
                if (z < minDepth || z > maxDepth) continue;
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
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Candidates(layerMask, minDepth, maxDepth).FirstOrDefault(c => InArea(c.Shape(), pointA, pointB));
        }

        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Candidates(layerMask, minDepth, maxDepth).Where(c => InArea(c.Shape(), pointA, pointB)).ToArray();
        }

        /// <summary>The first collider whose bounds come within radius of point.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Candidates(layerMask, minDepth, maxDepth).FirstOrDefault(c => InCircle(c.Shape(), point, radius));
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Candidates(layerMask, minDepth, maxDepth).Where(c => InCircle(c.Shape(), point, radius)).ToArray();
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Candidates(layerMask, minDepth, maxDepth).FirstOrDefault(c => Contains(c.Shape(), point));
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Candidates(layerMask, minDepth, maxDepth).Where(c => Contains(c.Shape(), point)).ToArray();
        }

        /// <summary>
        /// The nearest collider whose bounds the ray meets within distance. A ray that starts inside
        /// a collider hits it at distance 0, at the origin, with the normal against the ray.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            RaycastHit2D best = default(RaycastHit2D);
            foreach (RaycastHit2D hit in Hits(origin, direction, distance, layerMask, minDepth, maxDepth))
                if (!best || hit.distance < best.distance) best = hit;
            return best;
        }

        /// <summary>Every collider the ray meets within distance, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Hits(origin, direction, distance, layerMask, minDepth, maxDepth).OrderBy(h => h.distance).ToArray();
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Raycast(start, end - start, (end - start).magnitude, layerMask, minDepth, maxDepth);
        }

        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return RaycastAll(start, end - start, (end - start).magnitude, layerMask, minDepth, maxDepth);
        }

        static IEnumerable<RaycastHit2D> Hits(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth)
        {
            if (distance < 0f) distance = 0f;
            Vector2 dir = direction.sqrMagnitude > 0f ? direction.normalized : Vector2.zero;
            foreach (Collider2D c in Candidates(layerMask, minDepth, maxDepth).ToArray())
            {
                Bounds b = c.Shape();
                if (Contains(b, origin))
                {
                    if (queriesStartInColliders)
                        yield return new RaycastHit2D { collider = c, point = origin, centroid = origin, normal = -dir, distance = 0f, fraction = 0f };
                    continue;
                }
                if (dir.sqrMagnitude == 0f) continue;
                if (Enter(b, origin, dir, out float t, out Vector2 normal) && t <= distance)
                {
                    Vector2 p = origin + dir * t;
                    yield return new RaycastHit2D
                    {
                        collider = c, point = p, centroid = p, normal = normal, distance = t,
                        fraction = float.IsInfinity(distance) || distance == 0f ? 0f : t / distance,
                    };
                }
            }
        }

        // Where a ray from outside enters an axis-aligned box (slab test), and the face's normal.
        static bool Enter(Bounds b, Vector2 o, Vector2 d, out float t, out Vector2 normal)
        {
            Vector3 lo = b.min, hi = b.max;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            normal = Vector2.zero;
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
                if (t1 > tmin)
                {
                    tmin = t1;
                    normal = axis == 0 ? new Vector2(da > 0f ? -1f : 1f, 0f) : new Vector2(0f, da > 0f ? -1f : 1f);
                }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmax < 0f || tmin < 0f) return false;
            t = tmin;
            return true;
        }
    }
}
