// Stand-in for the engine's physics: axis-aligned box colliders, raycasts and overlap tests against
// them, rigidbody motion by velocity, and the NavMeshAgent driving straight to its destination.
// Trigger and collision messages are sent by StandIn (Engine.cs) when two boxes start to overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        [SerializeField] bool enabledFlag = true;
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        public bool isTrigger;
        public abstract Bounds bounds { get; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>The world box that holds the rotated, scaled box.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = center + Vector3.Scale(size * 0.5f,
                        new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    Vector3 w = transform.TransformPoint(corner);
                    min = Vector3.Min(min, w); max = Vector3.Max(max, w);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        public const int AllLayers = -1;
        public const int DefaultRaycastLayers = -5;

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (Component c in StandIn.SceneComponents())
                if (c is Collider col && col.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) yield return col;
        }

        /// <summary>The nearest collider that the ray enters within maxDistance; one holding the origin is not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            foreach (Collider col in Colliders(layerMask))
            {
                // The test is made against the world box that encloses a rotated collider. A
                // rotated box can therefore be hit in the empty corners of that enclosing box,
                // where the engine tests the oriented box itself.
                Bounds b = col.bounds;
                if (b.Contains(ray.origin)) continue;
                if (Enter(ray, b, out float t, out Vector3 n) && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { point = ray.GetPoint(t), normal = n, distance = t, collider = col };
                }
            }
            return best < float.PositiveInfinity;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        static bool Enter(Ray ray, Bounds b, out float tEnter, out Vector3 normal)
        {
            tEnter = 0; normal = Vector3.zero;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector3 min = b.min, max = b.max;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < min[i] || o > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin)
                {
                    tmin = t1;
                    normal = Vector3.zero;
                    normal[i] = d > 0 ? -1 : 1;
                }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmin < 0) return false;
            tEnter = tmin;
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider col in Colliders(layerMask))
            {
                Bounds b = col.bounds;
                // The distance is measured to the enclosing world box, so a rotated collider can
                // be reported from outside its true shape, unlike the engine's exact sphere test.
                Vector3 closest = Vector3.Max(b.min, Vector3.Min(position, b.max));
                if ((closest - position).sqrMagnitude <= radius * radius) list.Add(col);
            }
            return list.ToArray();
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;

        // Forces act over the engine's fixed step of 0.02 s.
        public void AddForce(Vector3 force) => velocity += force * 0.02f / mass;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddRelativeForce(Vector3 force) => AddForce(transform.TransformDirection(force));
        public void AddRelativeForce(float x, float y, float z) => AddRelativeForce(new Vector3(x, y, z));
        public void AddTorque(Vector3 torque)
        {
            angularVelocity += torque * 0.02f / mass;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
        public void AddTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z));

        internal void Move(float dt)
        {
            if (isKinematic) return;
            // Only velocity moves the body: no gravity and no drag are applied, whereas an engine
            // rigidbody uses gravity by default.
            transform.position += velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public static class GeometryUtility
    {
        /// <summary>Left, right, bottom, top, near and far planes, their normals pointing inwards.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera) => camera.FrustumPlanes();

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 e = bounds.extents;
                Vector3 far = bounds.center + new Vector3(p.normal.x >= 0 ? e.x : -e.x, p.normal.y >= 0 ? e.y : -e.y, p.normal.z >= 0 ? e.z : -e.z);
                if (p.GetDistanceToPoint(far) < 0) return false;
            }
            return true;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        [NonSerialized] Vector3 target;
        [NonSerialized] bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            if (!enabled) return false;
            this.target = target;
            hasDestination = true;
            return true;
        }

        /// <summary>Straight at the destination at speed, facing the way it drives.</summary>
        internal void Move(float dt)
        {
            if (!enabled || !hasDestination || dt <= 0) return;
            Vector3 pos = transform.position, to = target - pos;
            to.y = 0;
            // The agent snaps to face its heading in a single step, whereas the engine's agent
            // turns at most angularSpeed degrees per second.
            if (to.magnitude > 1e-4f) transform.rotation = Quaternion.LookRotation(to);
            transform.position = Vector3.MoveTowards(pos, target, speed * dt);
            if (Vector3.Distance(transform.position, target) <= 1e-4f) hasDestination = false;
        }
    }
}
