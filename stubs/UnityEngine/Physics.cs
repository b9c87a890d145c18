// Stand-in for the Unity engine's physics as plain geometry: colliders are world boxes, spheres
// or capsules; rays, casts and overlaps test them with layer masks; a Rigidbody integrates its
// velocity (forces, drag, gravity) with no contact response; a grounded WheelCollider holds its
// body up and pushes, brakes and turns it. After each fixed step the overlapping pairs where one
// side has a Rigidbody get OnTrigger*/OnCollision* messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider?.transform;
    }

    public class Collision
    {
        internal Collision(Collider other, Vector3 relativeVelocity)
        {
            collider = other;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider collider { get; }
        public Vector3 relativeVelocity { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform;
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        /// <summary>The world box around the collider.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 e = Extents();
                Quaternion r = transform.rotation;
                Vector3 ax = r * Vector3.right * e.x, ay = r * Vector3.up * e.y, az = r * Vector3.forward * e.z;
                var size = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z)) * 2f;
                return new Bounds(Center(), size);
            }
        }

        internal virtual bool Queried => enabled && gameObject.activeInHierarchy;
        internal virtual Vector3 Center() { return transform.position; }
        internal virtual Vector3 Extents() { return Vector3.zero; }
        internal virtual float Radius() { return Extents().magnitude; }
        internal virtual Vector3 ClosestPoint(Vector3 p) { return Center(); }
        internal virtual float RayDistance(Vector3 origin, Vector3 dir, float inflate, out Vector3 normal)
        {
            normal = Vector3.zero;
            return -1f;
        }

        protected static Vector3 Scaled(Vector3 v, Vector3 s) { return new Vector3(v.x * Math.Abs(s.x), v.y * Math.Abs(s.y), v.z * Math.Abs(s.z)); }

        protected static float MaxAbs(Vector3 s) { return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }

        protected static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 m = o - c;
            float b = Vector3.Dot(m, d), cc = m.sqrMagnitude - r * r;
            if (cc <= 0f) return -1f;
            float disc = b * b - cc;
            if (b > 0f || disc < 0f) return -1f;
            float t = -b - (float)Math.Sqrt(disc);
            normal = (o + d * t - c).normalized;
            return t;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Vector3 Center() { return transform.TransformPoint(center); }
        internal override Vector3 Extents() { return Scaled(size * 0.5f, transform.lossyScale); }

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Quaternion r = transform.rotation;
            Vector3 e = Extents(), c = Center();
            Vector3 local = Quaternion.Inverse(r) * (p - c);
            local = new Vector3(Mathf.Clamp(local.x, -e.x, e.x), Mathf.Clamp(local.y, -e.y, e.y), Mathf.Clamp(local.z, -e.z, e.z));
            return c + r * local;
        }

        internal override float RayDistance(Vector3 origin, Vector3 dir, float inflate, out Vector3 normal)
        {
            normal = Vector3.zero;
            Quaternion r = transform.rotation, inv = Quaternion.Inverse(r);
            Vector3 e = Extents() + Vector3.one * inflate;
            Vector3 o = inv * (origin - Center()), d = inv * dir;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -e[i] || o[i] > e[i]) return -1f;
                    continue;
                }
                float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2)
                {
                    float tmp = t1; t1 = t2; t2 = tmp;
                    s = 1f;
                }
                if (t1 > tmin)
                {
                    tmin = t1;
                    axis = i;
                    sign = s;
                }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1f;
            }
            if (tmin < 0f || axis < 0) return -1f;
            Vector3 n = Vector3.zero;
            n[axis] = sign;
            normal = r * n;
            return tmin;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Vector3 Center() { return transform.TransformPoint(center); }
        internal override float Radius() { return radius * MaxAbs(transform.lossyScale); }
        internal override Vector3 Extents() { return Vector3.one * Radius(); }

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 c = Center(), d = p - c;
            return d.magnitude <= Radius() ? p : c + d.normalized * Radius();
        }

        internal override float RayDistance(Vector3 origin, Vector3 dir, float inflate, out Vector3 normal)
        {
            return RaySphere(origin, dir, Center(), Radius() + inflate, out normal);
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        Vector3 Axis()
        {
            Vector3 a = Vector3.zero;
            a[direction] = 1f;
            return transform.rotation * a;
        }

        internal override Vector3 Center() { return transform.TransformPoint(center); }

        internal override float Radius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s[(direction + 1) % 3]), Math.Abs(s[(direction + 2) % 3]));
        }

        float HalfSegment() { return Math.Max(0f, height * 0.5f * Math.Abs(transform.lossyScale[direction]) - Radius()); }

        internal override Vector3 Extents()
        {
            Vector3 e = Vector3.one * Radius();
            e[direction] += HalfSegment();
            return e;
        }

        internal Vector3 SegmentPoint(Vector3 p)
        {
            Vector3 c = Center(), a = Axis();
            float t = Mathf.Clamp(Vector3.Dot(p - c, a), -HalfSegment(), HalfSegment());
            return c + a * t;
        }

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 s = SegmentPoint(p), d = p - s;
            return d.magnitude <= Radius() ? p : s + d.normalized * Radius();
        }

        internal override float RayDistance(Vector3 origin, Vector3 dir, float inflate, out Vector3 normal)
        {
            normal = Vector3.zero;
            float r = Radius() + inflate, h = HalfSegment();
            Vector3 c = Center(), a = Axis();
            if ((origin - SegmentPoint(origin)).magnitude <= r) return -1f;
            float best = -1f;
            // The side of the cylinder.
            Vector3 m = origin - c;
            Vector3 dp = dir - a * Vector3.Dot(dir, a), mp = m - a * Vector3.Dot(m, a);
            float qa = dp.sqrMagnitude, qb = 2f * Vector3.Dot(dp, mp), qc = mp.sqrMagnitude - r * r;
            if (qa > 1e-9f)
            {
                float disc = qb * qb - 4f * qa * qc;
                if (disc >= 0f)
                {
                    float t = (-qb - (float)Math.Sqrt(disc)) / (2f * qa);
                    float along = Vector3.Dot(m + dir * t, a);
                    if (t >= 0f && Math.Abs(along) <= h)
                    {
                        best = t;
                        normal = (origin + dir * t - (c + a * along)).normalized;
                    }
                }
            }
            foreach (float end in new[] { -h, h })
            {
                float t = RaySphere(origin, dir, c + a * end, r, out Vector3 n);
                if (t >= 0f && (best < 0f || t < best))
                {
                    best = t;
                    normal = n;
                }
            }
            return best;
        }
    }

    /// <summary>
    /// Tested as a box from the inherited center and size, which default to a unit cube, and never
    /// from a mesh. Unity's MeshCollider takes the shape of its sharedMesh.
    /// </summary>
    public class MeshCollider : BoxCollider { }

    public struct JointSpring
    {
        public float spring, damper, targetPosition;
    }

    /// <summary>A wheel: grounded when a collider lies under it within its suspension; its motor and
    /// brake torque push or slow its body along its heading, turned by its steer angle.</summary>
    public class WheelCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        /// <summary>
        /// Of this spring only targetPosition is read, to set the rest height the body is lifted to
        /// in Wheels. The spring and damper values are ignored, unlike Unity, whose suspension
        /// pushes with a spring force and damping taken from them.
        /// </summary>
        public JointSpring suspensionSpring = new JointSpring { spring = 35000f, damper = 4500f, targetPosition = 0.5f };
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        [NonSerialized] internal float hitDistance = -1f;

        public bool isGrounded => hitDistance >= 0f;

        internal override bool Queried => false;

        internal Vector3 Heading() { return Quaternion.AngleAxis(steerAngle, transform.up) * transform.forward; }

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            float travel = isGrounded ? Math.Min(hitDistance - radius, suspensionDistance) : suspensionDistance;
            pos = transform.TransformPoint(center) - transform.up * travel;
            // Carries the steer angle only, whereas Unity's pose also turns the wheel about its
            // axle as it rolls.
            quat = transform.rotation * Quaternion.AngleAxis(steerAngle, Vector3.up);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        bool gravity = true;

        /// <summary>Setting it wakes a sleeping body, as changing a body's property does in the engine.</summary>
        public bool useGravity
        {
            get { return gravity; }
            set { gravity = value; sleeping = false; }
        }
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        /// <summary>
        /// Nothing in this stub reads centerOfMass. In Unity it is where AddForce and gravity act
        /// and the point the body turns about.
        /// </summary>
        public Vector3 centerOfMass;
        [NonSerialized] Vector3 force, torque;
        [NonSerialized] bool sleeping;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: force += f; break;
                case ForceMode.Acceleration: force += f * mass; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                case ForceMode.VelocityChange: velocity += f; break;
            }
        }

        public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
        {
            sleeping = false;
            // Angular impulses and torques are scaled by mass alone, where Unity divides by the
            // body's inertia tensor, which depends on the shapes of its colliders.
            if (mode == ForceMode.Impulse) angularVelocity += t / mass;
            else if (mode == ForceMode.VelocityChange) angularVelocity += t;
            else torque += mode == ForceMode.Acceleration ? t * mass : t;
        }

        /// <summary>An impulse away from the blast, fading to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = position - explosionPosition + Vector3.up * upwardsModifier;
            float dist = (position - explosionPosition).magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float fade = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            AddForce(d.normalized * explosionForce * fade, mode);
        }

        public void Sleep()
        {
            sleeping = true;
            velocity = angularVelocity = Vector3.zero;
        }

        public bool IsSleeping() { return sleeping; }

        internal void Integrate(float dt)
        {
            if (isKinematic || sleeping)
            {
                force = torque = Vector3.zero;
                return;
            }
            if (useGravity) velocity += Physics.gravity * dt;
            velocity += force / mass * dt;
            angularVelocity += torque / mass * dt;
            force = torque = Vector3.zero;
            velocity *= Math.Max(0f, 1f - drag * dt);
            angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
            Freeze();
            transform.position += velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
        }

        void Freeze()
        {
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0f;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        static readonly List<Collider> colliders = new List<Collider>();
        static readonly Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        internal static void Register(Collider c) { colliders.Add(c); }

        internal static void Forget(Collider c)
        {
            colliders.Remove(c);
        }

        internal static void Reset()
        {
            colliders.Clear();
            touching.Clear();
        }

        static bool Passes(Collider c, int layerMask, QueryTriggerInteraction q)
        {
            if (c.destroyed || !c.Queried || (layerMask & (1 << c.gameObject.layer)) == 0) return false;
            // UseGlobal is treated like Collide. Unity reads Physics.queriesHitTriggers for it,
            // which is true by default, so the two agree only while that setting is left on.
            return !(c.isTrigger && q == QueryTriggerInteraction.Ignore);
        }

        static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q, float inflate)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return false;
            float best = float.PositiveInfinity;
            foreach (Collider c in colliders.ToArray())
            {
                if (!Passes(c, layerMask, q)) continue;
                float t = c.RayDistance(origin, dir, inflate, out Vector3 n);
                if (t < 0f || t > maxDistance || t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction, 0f);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal, 0f);
        }

        /// <summary>The box swept as a ray against colliders grown by the box's half size; the hit point lies on the hit collider,
        /// within the engine's contact offset (1 cm) of its surface, so that a ray aimed at it does not graze past.</summary>
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation,
            float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            // The orientation argument is ignored and every collider is grown by the largest half
            // extent on all axes. A box with half extents (2, 0.1, 0.1) therefore hits what lies
            // within about 2 of its path in any direction, where Unity sweeps the oriented box.
            float inflate = Math.Max(Math.Abs(halfExtents.x), Math.Max(Math.Abs(halfExtents.y), Math.Abs(halfExtents.z)));
            if (!Cast(center, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction, inflate)) return false;
            Vector3 onSurface = hitInfo.collider.ClosestPoint(hitInfo.point);
            hitInfo.point = Vector3.MoveTowards(onSurface, hitInfo.collider.Center(), 0.01f);
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return colliders.Where(c => Passes(c, layerMask, queryTriggerInteraction)
                && (c.ClosestPoint(position) - position).magnitude <= radius).ToArray();
        }

        // ---- the fixed step ----

        /// <summary>A live collider as it stands at one moment of the step.</summary>
        struct Shape
        {
            public Collider c;
            public Rigidbody body;
            public Vector3 center;
            public float radius;
        }

        static List<Shape> Snapshot()
        {
            var shapes = new List<Shape>();
            foreach (Collider c in colliders)
                if (!c.destroyed && c.Queried)
                    shapes.Add(new Shape { c = c, body = c.attachedRigidbody, center = c.Center(), radius = c.Extents().magnitude });
            return shapes;
        }

        internal static void Simulate(float dt)
        {
            Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
            List<Shape> shapes = Snapshot();
            foreach (Rigidbody body in bodies) Wheels(body, dt, shapes);
            foreach (Rigidbody body in bodies) body.Integrate(dt);
            Contacts(Snapshot());
        }

        static void Wheels(Rigidbody body, float dt, List<Shape> shapes)
        {
            WheelCollider[] wheels = body.GetComponentsInChildren<WheelCollider>().Where(w => w.enabled && w.attachedRigidbody == body).ToArray();
            if (wheels.Length == 0) return;
            var own = new HashSet<Collider>(body.GetComponentsInChildren<Collider>());
            int grounded = 0;
            float yaw = 0f;
            int steered = 0;
            Vector3 up = body.transform.up;
            foreach (WheelCollider w in wheels)
            {
                w.hitDistance = -1f;
                Vector3 origin = w.transform.TransformPoint(w.center);
                float reach = w.suspensionDistance + w.radius, best = float.PositiveInfinity;
                foreach (Shape shape in shapes)
                {
                    Collider c = shape.c;
                    if ((shape.center - origin).magnitude > shape.radius + reach) continue;
                    if (own.Contains(c) || c.isTrigger || !Passes(c, DefaultRaycastLayers, QueryTriggerInteraction.Ignore)) continue;
                    float t = c.RayDistance(origin, -w.transform.up, 0f, out _);
                    if (t >= 0f && t <= reach && t < best) best = t;
                }
                if (best > reach) continue;
                w.hitDistance = best;
                grounded++;
            }
            if (body.isKinematic || grounded == 0) return;
            float lift = 0f;
            foreach (WheelCollider w in wheels.Where(x => x.isGrounded))
            {
                float rest = w.radius + w.suspensionDistance * (1f - w.suspensionSpring.targetPosition);
                lift = Math.Max(lift, rest - w.hitDistance);
                Vector3 heading = w.Heading();
                float along = Vector3.Dot(body.velocity, heading);
                float push = w.motorTorque / Math.Max(0.01f, w.radius) / body.mass * dt / grounded * wheels.Length;
                float brake = Math.Abs(w.brakeTorque) / Math.Max(0.01f, w.radius) / body.mass * dt / wheels.Length;
                body.velocity += heading * push;
                if (brake > 0f) body.velocity -= heading * Math.Sign(along) * Math.Min(Math.Abs(along), brake);
                if (Math.Abs(w.steerAngle) > 0.01f)
                {
                    float arm = 2f * Math.Abs(body.transform.InverseTransformPoint(w.transform.position).z);
                    float fwd = Vector3.Dot(body.velocity, body.transform.forward);
                    yaw += fwd * (float)Math.Tan(w.steerAngle * Mathf.Deg2Rad) / Math.Max(0.5f, arm);
                    steered++;
                }
            }
            if (steered > 0) body.transform.rotation = Quaternion.AngleAxis(yaw / steered * dt * Mathf.Rad2Deg, up) * body.transform.rotation;
            // The tyres carry the body along its heading, stop its spin and the ground holds it up.
            Vector3 right = body.transform.right;
            // Sideways slip bleeds off at a fixed rate of 10 per second, capped at all of it in
            // one step, with no friction curves. Unity's WheelCollider uses its forwardFriction
            // and sidewaysFriction curves for this.
            body.velocity -= right * (Vector3.Dot(body.velocity, right) * Math.Min(1f, 10f * dt));
            body.angularVelocity -= up * (Vector3.Dot(body.angularVelocity, up) * Math.Min(1f, 10f * dt));
            float down = Vector3.Dot(body.velocity, up);
            if (down < 0f) body.velocity -= up * down;
            if (lift > 0f) body.transform.position += up * lift;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if ((a.Center() - b.Center()).magnitude > a.Extents().magnitude + b.Extents().magnitude) return false;
            if (a is BoxCollider ba && b is BoxCollider bb) return BoxBox(ba, bb);
            if (a is BoxCollider) return Round(b, a);
            return Round(a, b);
        }

        /// <summary>a is a sphere or capsule: its core point nearest to b within its radius of b.</summary>
        static bool Round(Collider a, Collider b)
        {
            Vector3 core = a.Center();
            for (int i = 0; i < 4; i++)
            {
                Vector3 onB = b.ClosestPoint(core);
                core = a is CapsuleCollider cap ? cap.SegmentPoint(onB) : a.Center();
            }
            return (b.ClosestPoint(core) - core).magnitude <= a.Radius();
        }

        static bool BoxBox(BoxCollider a, BoxCollider b)
        {
            Quaternion ra = a.transform.rotation, rb = b.transform.rotation;
            Vector3[] aa = { ra * Vector3.right, ra * Vector3.up, ra * Vector3.forward };
            Vector3[] ab = { rb * Vector3.right, rb * Vector3.up, rb * Vector3.forward };
            Vector3 ea = a.Extents(), eb = b.Extents(), d = b.Center() - a.Center();
            var axes = new List<Vector3>(aa.Concat(ab));
            foreach (Vector3 x in aa)
                foreach (Vector3 y in ab)
                {
                    Vector3 c = Vector3.Cross(x, y);
                    if (c.sqrMagnitude > 1e-6f) axes.Add(c.normalized);
                }
            foreach (Vector3 axis in axes)
            {
                float pa = 0f, pb = 0f;
                for (int i = 0; i < 3; i++)
                {
                    pa += Math.Abs(Vector3.Dot(aa[i], axis)) * ea[i];
                    pb += Math.Abs(Vector3.Dot(ab[i], axis)) * eb[i];
                }
                if (Math.Abs(Vector3.Dot(d, axis)) > pa + pb) return false;
            }
            return true;
        }

        static void Contacts(List<Shape> live)
        {
            var now = new Dictionary<(Collider, Collider), bool>();
            foreach (Shape sa in live)
            {
                Collider a = sa.c;
                Rigidbody ra = sa.body;
                if (ra == null) continue;
                foreach (Shape sb in live)
                {
                    Collider b = sb.c;
                    if (a == b || (sa.center - sb.center).magnitude > sa.radius + sb.radius) continue;
                    Rigidbody rb = sb.body;
                    if (rb == ra) continue;
                    if (rb != null && now.ContainsKey((b, a))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && ra.isKinematic && (rb == null || rb.isKinematic)) continue;
                    if (Overlap(a, b)) now[(a, b)] = trigger;
                }
            }
            foreach (var pair in now)
            {
                bool stay = touching.ContainsKey(pair.Key);
                Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, stay ? "Stay" : "Enter");
            }
            foreach (var pair in touching)
                if (!now.ContainsKey(pair.Key)) Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
            touching.Clear();
            foreach (var pair in now) touching[pair.Key] = pair.Value;
        }

        static void Notify(Collider a, Collider b, bool trigger, string phase)
        {
            if (trigger)
            {
                Deliver(a, "OnTrigger" + phase, b);
                Deliver(b, "OnTrigger" + phase, a);
                return;
            }
            Vector3 va = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero;
            Vector3 vb = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero;
            Deliver(a, "OnCollision" + phase, new Collision(b, va - vb));
            Deliver(b, "OnCollision" + phase, new Collision(a, vb - va));
        }

        /// <summary>To the collider's object, and to its body's object where that is another one.</summary>
        static void Deliver(Collider to, string message, object arg)
        {
            if (to.destroyed) return;
            var targets = new List<GameObject> { to.gameObject };
            Rigidbody body = to.attachedRigidbody;
            if (body != null && body.gameObject != to.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets)
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    if (!mb.destroyed && Engine.Has(mb, message)) Engine.Call(mb, message, arg);
        }
    }
}
