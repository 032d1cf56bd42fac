// Stand-in for the engine's physics and navigation: colliders as axis-aligned boxes, rigidbodies, raycasts, NavMeshAgent.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled { get; set; } = true;

        internal virtual Vector3 Center => Vector3.zero;
        internal virtual Vector3 Size => Vector3.one;

        internal Vector3 Min => Box(-1);
        internal Vector3 Max => Box(1);

        /// <summary>
        /// The box keeps to the world axes: its center turns with the object but its extents do
        /// not, unlike Unity, whose colliders rotate with it.
        /// </summary>
        Vector3 Box(float side)
        {
            Vector3 s = transform.lossyScale, half = Vector3.Scale(s, Size) / 2;
            Vector3 c = transform.position + transform.rotation * Vector3.Scale(s, Center);
            return c + side * new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
        }

        internal bool Overlaps(Collider o)
        {
            Vector3 a = Min, b = Max, c = o.Min, d = o.Max;
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Center => center;
        internal override Vector3 Size => size;
    }

    /// <summary>A box of its radius and height. The stand-in has no falling, so it is always grounded.</summary>
    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;

        internal override Vector3 Size => new Vector3(2 * radius, height, 2 * radius);

        public bool isGrounded => true;

        /// <summary>
        /// Passes straight through colliders; Unity's Move stops and slides against them and
        /// returns collision flags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Rigidbody : Component
    {
        Vector3 spin;

        public Vector3 velocity;
        public float maxAngularVelocity = 7;
        public bool freezeRotation;
        public bool isKinematic;

        public Vector3 angularVelocity
        {
            get => spin;
            set => spin = value.magnitude > maxAngularVelocity ? value.normalized * maxAngularVelocity : value;
        }

        /// <summary>The default force mode: force over one 0.02 s physics step on a body of mass 1.</summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider ? collider.transform : null;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider whose box the ray enters, triggers included; a box holding the origin is skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
            {
                float near = 0, far = float.PositiveInfinity;
                bool inside = true;
                Vector3 min = c.Min, max = c.Max;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = Axis(origin, axis), d = Axis(dir, axis), lo = Axis(min, axis), hi = Axis(max, axis);
                    inside &= o >= lo && o <= hi;
                    if (Math.Abs(d) < 1e-9f)
                    {
                        if (o < lo || o > hi) far = -1;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || near > far || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { point = origin + dir * near, distance = near, collider = c };
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its transform straight toward the destination at speed, and stops there.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;

        public float speed = 3.5f;

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => target = value;
        }

        internal void Move(float dt)
        {
            if (target == null) return;
            Vector3 gap = target.Value - transform.position;
            float step = speed * dt;
            transform.position = gap.magnitude <= step ? target.Value : transform.position + gap.normalized * step;
        }
    }
}
