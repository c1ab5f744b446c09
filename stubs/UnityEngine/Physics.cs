// Stand-in for Unity's physics: colliders as axis-aligned bounds, rigidbodies that only move by
// their velocities (mass 1, no gravity, no contacts), SphereCast and OnTriggerEnter.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // Size in the object's own space, centred on it.
        internal virtual Vector3 LocalSize { get { return new Vector3(1, 1, 1); } }

        // The box stays axis-aligned whatever the rotation.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 z = LocalSize;
                return new Bounds(transform.position, new Vector3(Math.Abs(z.x * s.x), Math.Abs(z.y * s.y), Math.Abs(z.z * s.z)));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector3 LocalSize { get { return new Vector3(2 * radius, 2 * radius, 2 * radius); } }
    }

    // The mesh counts as a unit cube.
    public class MeshCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        private Vector3 m_Velocity;
        // Radians per second, in world space.
        private Vector3 m_AngularVelocity;
        public bool isKinematic { get; set; }

        // ForceMode.Force with mass 1: the force acts for one physics step.
        public void AddRelativeForce(float x, float y, float z)
        {
            m_Velocity = m_Velocity + transform.rotation * new Vector3(x, y, z) * Time.fixedDeltaTime;
        }

        public void AddRelativeTorque(float x, float y, float z)
        {
            // Unity turns torque into angular acceleration through the body's inertia tensor,
            // while this stub adds torque times fixedDeltaTime straight to the angular velocity,
            // as if inertia were one on every axis.
            m_AngularVelocity = m_AngularVelocity + transform.rotation * new Vector3(x, y, z) * Time.fixedDeltaTime;
        }

        internal void Move(float p_Dt)
        {
            transform.position = transform.position + m_Velocity * p_Dt;
            Vector3 w = m_AngularVelocity;
            float speed = (float)Math.Sqrt(w.x * w.x + w.y * w.y + w.z * w.z);
            if (speed > 0)
                transform.rotation = Quaternion.AngleAxis(speed * p_Dt * 180f / (float)Math.PI, w / speed) * transform.rotation;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        // Centre of the sphere where it meets the collider.
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        // Overlapping pairs of the last step.
        private static List<(Collider, Collider)> s_Pairs = new List<(Collider, Collider)>();

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 o = ray.origin;
            Vector3 d = ray.direction;
            float best = float.PositiveInfinity;
            foreach (Collider c in Host.Live<Collider>())
            {
                // Trigger colliders are skipped here, whereas Unity's SphereCast hits triggers by
                // default while queriesHitTriggers is on.
                if (!c.enabled || c.isTrigger)
                    continue;
                Bounds b = c.bounds;
                Vector3 lo = b.min;
                Vector3 hi = b.max;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    // Each box is grown by radius on every axis, so the sphere is swept as a cube:
                    // a cast passing just outside a box corner can hit here where Unity's rounded
                    // sweep would miss.
                    float p = Axis(o, i), v = Axis(d, i), l = Axis(lo, i) - radius, h = Axis(hi, i) + radius;
                    inside &= p >= l && p <= h;
                    if (v == 0)
                    {
                        if (p < l || p > h)
                            far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (l - p) / v, t2 = (h - p) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // A collider the sphere starts in is not hit.
                if (inside || near > far || near < 0 || near >= best)
                    continue;
                best = near;
                hitInfo.collider = c;
                hitInfo.distance = near;
                hitInfo.point = o + d * near;
            }
            return hitInfo.collider != null;
        }

        private static float Axis(Vector3 p_V, int p_I)
        {
            return p_I == 0 ? p_V.x : p_I == 1 ? p_V.y : p_V.z;
        }

        internal static void Simulate()
        {
            foreach (Rigidbody rb in Host.Live<Rigidbody>())
            {
                // Bodies move by the frame's deltaTime on each call, while Unity advances physics
                // in fixed steps of fixedDeltaTime.
                if (!rb.isKinematic)
                    rb.Move(Time.deltaTime);
            }

            List<Collider> all = Host.Live<Collider>().FindAll(c => c.enabled);
            List<Transform> body = all.ConvertAll(BodyOf);
            List<(Collider, Collider)> pairs = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Colliders of one body do not meet each other.
                    bool bodies = body[i] != null || body[j] != null;
                    if ((a.isTrigger || b.isTrigger) && bodies && !ReferenceEquals(body[i], body[j]) && a.bounds.Intersects(b.bounds))
                        pairs.Add((a, b));
                }
            }

            List<(Collider, Collider)> last = s_Pairs;
            s_Pairs = pairs;
            // Only OnTriggerEnter is ever sent; this stub never sends OnTriggerStay or
            // OnTriggerExit.
            foreach ((Collider a, Collider b) in pairs)
            {
                if (last.Exists(p => ReferenceEquals(p.Item1, a) && ReferenceEquals(p.Item2, b)))
                    continue;
                // A message before may have destroyed or switched off either one.
                if (IsLive(a) && IsLive(b))
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                if (IsLive(a) && IsLive(b))
                    b.gameObject.SendMessage("OnTriggerEnter", a);
            }
        }

        // The transform of the rigidbody on the collider's object or a parent, or null.
        private static Transform BodyOf(Collider p_Collider)
        {
            for (Transform t = p_Collider.transform; t != null; t = t.parent)
            {
                if (t.GetComponent<Rigidbody>() != null)
                    return t;
            }
            return null;
        }

        private static bool IsLive(Collider p_Collider)
        {
            return p_Collider != null && p_Collider.enabled && p_Collider.gameObject.activeInHierarchy;
        }

        internal static void ResetState()
        {
            s_Pairs.Clear();
        }
    }
}
