// Stand-in for the Unity engine's physics (UnityEngine: Rigidbody, Collider, BoxCollider,
// MeshCollider, Collision, ContactPoint, Physics), plainly: bodies move by their velocity, rays and
// contacts use the colliders' world-aligned bounds, and a moving body is tested along the path it
// swept in the step, so a fast arrow cannot pass through a thin board.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>The box in the object's own space; for a mesh, the extent of its mesh.</summary>
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>The world-aligned box around the rotated collider.</summary>
        public Bounds bounds { get { return Physics.WorldBox(transform, center, size); } }
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            Quaternion r = t.rotation;
            Vector3 ax = r * new Vector3(size.x * 0.5f, 0, 0), ay = r * new Vector3(0, size.y * 0.5f, 0), az = r * new Vector3(0, 0, size.z * 0.5f);
            Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                                      Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                                      Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(t.TransformPoint(center), ext * 2f);
        }

        /// <summary>Where along from..to (0 to 1) the point first enters the box, or -1.</summary>
        static float Enter(Vector3 from, Vector3 to, Vector3 min, Vector3 max)
        {
            float tmin = 0, tmax = 1;
            for (int i = 0; i < 3; i++)
            {
                float p = from[i], d = to[i] - from[i];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (p < min[i] || p > max[i]) return -1;
                    continue;
                }
                float t1 = (min[i] - p) / d, t2 = (max[i] - p) / d;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return -1;
            }
            return tmin;
        }

        static List<Collider> Colliders()
        {
            List<Collider> list = Loop.LiveList<Collider>();
            list.RemoveAll(c => !c.enabled);
            return list;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            float reach = float.IsInfinity(maxDistance) ? 100000f : maxDistance;
            foreach (Collider c in Colliders())
            {
                Bounds b = c.bounds;
                Vector3 from = ray.origin;
                if (from.x >= b.min.x && from.x <= b.max.x && from.y >= b.min.y && from.y <= b.max.y && from.z >= b.min.z && from.z <= b.max.z) continue;
                float t = Enter(from, ray.GetPoint(reach), b.min, b.max);
                if (t < 0 || t * reach >= best) continue;
                best = t * reach;
                hitInfo.collider = c;
                hitInfo.distance = best;
                hitInfo.point = ray.GetPoint(best);
            }
            return hitInfo.collider != null;
        }

        /// <summary>One physics step: move the bodies, then report the contacts that began.</summary>
        internal static void Step(float dt)
        {
            List<Rigidbody> bodies = Loop.LiveList<Rigidbody>();
            Dictionary<Rigidbody, Vector3> start = new Dictionary<Rigidbody, Vector3>();
            foreach (Rigidbody rb in bodies)
            {
                start[rb] = rb.transform.position;
                // Only velocity moves a body here: there is no gravity, mass or drag. A Unity
                // Rigidbody falls under gravity by default.
                rb.transform.position += rb.velocity * dt;
            }
            List<Collider> colliders = Colliders();
            Dictionary<Collider, Rigidbody> bodyOf = new Dictionary<Collider, Rigidbody>();
            foreach (Collider c in colliders) bodyOf[c] = c.attachedRigidbody;
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody rb in bodies)
            {
                foreach (Collider mine in colliders)
                {
                    if (mine.destroyed || !mine.enabled || bodyOf[mine] != rb) continue;
                    foreach (Collider other in colliders)
                    {
                        if (other.destroyed || mine.destroyed || bodyOf[other] == rb) continue;
                        Vector3 delta = rb.transform.position - start[rb];
                        Bounds own = mine.bounds, theirs = other.bounds;
                        Vector3 to = own.center, from = to - delta;
                        float t = Enter(from, to, theirs.min - own.extents, theirs.max + own.extents);
                        if (t < 0) continue;
                        var key = Ordered(mine, other);
                        // Only the first step of a contact reports. This stub sends no Stay or
                        // Exit messages, which Unity also sends.
                        if (!now.Add(key) || touching.Contains(key)) continue;
                        if (mine.isTrigger || other.isTrigger)
                        {
                            SendAll(mine.gameObject, "OnTriggerEnter", other);
                            SendAll(other.gameObject, "OnTriggerEnter", mine);
                            continue;
                        }
                        Vector3 entry = from + delta * t;
                        rb.transform.position = start[rb] + delta * t;
                        // A solid hit parks the body at its point of entry and stops it dead.
                        // Unity would resolve the contact with a physical response instead.
                        rb.velocity = Vector3.zero;
                        Vector3 point = Vector3.Min(Vector3.Max(entry, theirs.min), theirs.max);
                        ContactPoint[] contact = { new ContactPoint { point = point } };
                        SendAll(other.gameObject, "OnCollisionEnter", new Collision { collider = mine, contacts = contact });
                        SendAll(mine.gameObject, "OnCollisionEnter", new Collision { collider = other, contacts = contact });
                    }
                }
            }
            touching = now;
        }

        static (Collider, Collider) Ordered(Collider a, Collider b)
        {
            return a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
        }

        /// <summary>
        /// Messages go only to enabled MonoBehaviours that have woken. Unity sends collision and
        /// trigger messages to disabled scripts as well.
        /// </summary>
        static void SendAll(GameObject go, string message, object arg)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && c.awoken) Loop.Send(c, message, arg);
        }
    }
}
