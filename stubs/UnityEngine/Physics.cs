// Stand-in for Unity's physics (not Unity's code), plain and with no dynamics: a collider is an
// axis-aligned box around its position; overlaps that start send the trigger or collision messages,
// trigger pairs that part send OnTriggerExit; a wheel finds its ground under its x and z.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }

        internal virtual Vector3 Size { get { return Vector3.zero; } }

        internal Vector3 Extents
        {
            get
            {
                Vector3 s = Vector3.Scale(Size, transform.lossyScale);
                return new Vector3(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2);
            }
        }

        internal bool Live { get { return this && enabled && gameObject.activeInHierarchy; } }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size { get { return size; } }
    }

    public sealed class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 Size { get { return new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius); } }
    }

    public struct WheelHit
    {
        public Collider collider;
    }

    public sealed class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float steerAngle, motorTorque, brakeTorque, rpm;

        /// <summary>The collider whose box holds the wheel's x and z and whose top is highest, triggers and the wheel's own vehicle aside.</summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            if (!Live) return false;
            Rigidbody own = attachedRigidbody;
            Transform vehicle = own ? own.transform : transform.root;
            Vector3 p = transform.position;
            float best = float.NegativeInfinity;
            foreach (Collider c in Physics.Colliders())
            {
                if (c.isTrigger || Physics.IsUnder(c.transform, vehicle)) continue;
                Vector3 cp = c.transform.position, e = c.Extents;
                // A box counts at any height, even above the wheel, and nothing is cast, unlike
                // Unity, whose wheel reports ground only within its radius and suspension distance
                // below it.
                if (Math.Abs(p.x - cp.x) <= e.x && Math.Abs(p.z - cp.z) <= e.z && cp.y + e.y > best)
                {
                    best = cp.y + e.y;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }
    }

    public sealed class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    /// <summary>
    /// This stub's RaycastHit is empty, while Unity's carries the point, normal, distance and
    /// collider of a hit.
    /// </summary>
    public struct RaycastHit { }

    internal static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() { touching.Clear(); }

        internal static List<Collider> Colliders()
        {
            var live = new List<Collider>();
            foreach (Component c in Engine.components)
                if (c is Collider col && !(c is WheelCollider) && col.Live) live.Add(col);
            return live;
        }

        internal static bool IsUnder(Transform t, Transform ancestor)
        {
            for (; t != null; t = t.parent)
                if (t == ancestor) return true;
            return false;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, ea = a.Extents, eb = b.Extents;
            return Math.Abs(d.x) < ea.x + eb.x && Math.Abs(d.y) < ea.y + eb.y && Math.Abs(d.z) < ea.z + eb.z;
        }

        /// <summary>
        /// Only pairs that start to overlap, and trigger pairs that part, get messages here. No
        /// OnCollisionStay, OnTriggerStay or OnCollisionExit is sent, though Unity sends them. Two
        /// kinematic bodies here still get OnCollisionEnter, while Unity sends collision messages
        /// only when one body is non-kinematic.
        /// </summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            Rigidbody[] bodies = all.ConvertAll(c => c.attachedRigidbody).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if ((!ra && !rb) || ra == rb || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            var left = new List<(Collider, Collider)>();
            foreach ((Collider, Collider) pair in touching)
                if (!now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)) left.Add(pair);
            touching = now;

            foreach ((Collider a, Collider b) in entered)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Deliver(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger);
                Deliver(b, a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger);
            }
            foreach ((Collider a, Collider b) in left)
            {
                Deliver(a, b, "OnTriggerExit", true);
                Deliver(b, a, "OnTriggerExit", true);
            }
        }

        /// <summary>Sends to the collider's object, then to its Rigidbody's object where that differs, while both colliders are live.</summary>
        static void Deliver(Collider self, Collider other, string message, bool trigger)
        {
            Rigidbody rb = self.attachedRigidbody;
            GameObject[] targets = rb && rb.gameObject != self.gameObject ? new[] { self.gameObject, rb.gameObject } : new[] { self.gameObject };
            object arg = trigger ? (object)other : new Collision { collider = other };
            foreach (GameObject go in targets)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && self.Live && other.Live) Engine.Send(c, message, arg);
        }
    }
}
