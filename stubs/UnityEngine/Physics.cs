// Stand-in for the Unity engine's physics, plain: axis-aligned boxes, gravity on the free axes,
// bodies resting on top of solid colliders, raycasts, and OnCollisionEnter/OnTriggerEnter when an
// overlap begins.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public RigidbodyConstraints constraints;

        /// <summary>A unit body: torque turns straight into angular velocity over the step.</summary>
        public void AddTorque(float x, float y, float z) { angularVelocity += new Vector3(x, y, z) * Time.fixedDeltaTime; }

        internal bool Frozen(RigidbodyConstraints axis) { return (constraints & axis) != 0; }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
        internal bool Live { get { return !m_Destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box is always axis-aligned: it ignores the transform's rotation and has no center
        /// offset, unlike Unity's BoxCollider, which turns with its transform.
        /// </summary>
        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = Vector3.Scale(size, transform.lossyScale);
            Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f, c = transform.position;
            min = c - half;
            max = c + half;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        static readonly Vector3 s_Gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<Tuple<Collider, Collider>> s_Contacts = new HashSet<Tuple<Collider, Collider>>();

        /// <summary>
        /// Unlike Unity, a ray whose origin is inside a box hits it, because near starts at 0. The
        /// direction is also not normalized, so maxDistance counts multiples of its length: with
        /// direction (0,0,2) and maxDistance 5, the ray reaches 10 units.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 min, max;
                c.Bounds(out min, out max);
                float near = 0, far = maxDistance;
                if (Slab(origin.x, direction.x, min.x, max.x, ref near, ref far)
                    && Slab(origin.y, direction.y, min.y, max.y, ref near, ref far)
                    && Slab(origin.z, direction.z, min.z, max.z, ref near, ref far)) return true;
            }
            return false;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        static Collider[] Colliders()
        {
            return Engine.s_Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).ToArray();
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.Bounds(out amin, out amax);
            b.Bounds(out bmin, out bmax);
            return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
        }

        /// <summary>One fixed step: moves the bodies, rests them on solid colliders and sends the
        /// enter messages for overlaps that began.</summary>
        internal static void Step(float dt)
        {
            var colliders = Colliders();
            var touching = new HashSet<Tuple<Collider, Collider>>();
            foreach (var body in Engine.s_Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToArray())
            {
                var t = body.transform;
                if (!body.Frozen(RigidbodyConstraints.FreezePositionY)) body.velocity += s_Gravity * dt;
                Vector3 v = body.velocity * dt;
                if (body.Frozen(RigidbodyConstraints.FreezePositionX)) v.x = 0;
                if (body.Frozen(RigidbodyConstraints.FreezePositionY)) v.y = 0;
                if (body.Frozen(RigidbodyConstraints.FreezePositionZ)) v.z = 0;
                var own = body.GetComponent<Collider>();
                Vector3 min, max;
                float lastBottom = 0;
                if (own != null) { own.Bounds(out min, out max); lastBottom = min.y; }
                t.position += v;
                if ((body.constraints & RigidbodyConstraints.FreezeRotation) == 0 && body.angularVelocity != Vector3.zero)
                    t.rotation = Quaternion.Euler(body.angularVelocity * Mathf.Rad2Deg * dt) * t.rotation;
                if (own == null || !own.Live) continue;

                foreach (var other in colliders)
                {
                    if (other.gameObject == body.gameObject || !other.Live || !own.Live || !Overlap(own, other)) continue;
                    var pair = Tuple.Create(own, other);
                    touching.Add(pair);
                    bool trigger = own.isTrigger || other.isTrigger;
                    // Solid overlaps are only resolved from above. Boxes that meet from the side
                    // pass through each other, whereas Unity pushes solid colliders apart.
                    if (!trigger)
                    {
                        Vector3 omin, omax;
                        other.Bounds(out omin, out omax);
                        // A body coming from above rests on the top face.
                        if (lastBottom >= omax.y - 0.05f && body.velocity.y <= 0)
                        {
                            own.Bounds(out min, out max);
                            t.position += new Vector3(0, omax.y - min.y, 0);
                            body.velocity.y = 0;
                        }
                    }
                    if (s_Contacts.Contains(pair)) continue;
                    if (trigger)
                    {
                        Engine.SendMessage(body.gameObject, "OnTriggerEnter", other);
                        Engine.SendMessage(other.gameObject, "OnTriggerEnter", own);
                    }
                    else
                    {
                        Engine.SendMessage(body.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                        Engine.SendMessage(other.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
                    }
                }
            }
            s_Contacts.Clear();
            s_Contacts.UnionWith(touching);
        }
    }
}
