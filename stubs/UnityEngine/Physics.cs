// Stand-in for Unity's physics, not Unity's code: sphere colliders, plain rigid bodies over flat
// ground at y = 0 (with friction) that stands in for the terrain, enter messages and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Bodies move under velocity, force, gravity and a ground plane at y = 0, but they are never
    /// pushed apart. Colliders only report that they overlap, so two bodies pass through one
    /// another where Unity would resolve the contact.
    /// </summary>
    public enum ForceMode { Force, Impulse, VelocityChange }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>Stand-in only: the collider is a sphere of this radius at its object.</summary>
        public float radius = 0.5f;
        internal Vector3 last;
        internal int seen = -1;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true, isKinematic, freezeRotation;
        internal Vector3 force;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode.Force) this.force += force;
            else velocity += mode == ForceMode.Impulse ? force / mass : force;
        }
        /// <summary>
        /// The rotation is set at once. Unity applies MoveRotation during the next physics step.
        /// </summary>
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public class Collision { public GameObject gameObject; }

    public struct RaycastHit { public Transform transform; public float distance; }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Triggers" };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int step;

        internal static void Reset() { touching.Clear(); step = 0; }

        static List<Collider> Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();

        /// <summary>The nearest collider on a layer in the mask that the ray enters.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var d = direction.normalized;
            if (d.sqrMagnitude == 0) return false;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var m = origin - c.transform.position;
                float b = Vector3.Dot(m, d), q = m.sqrMagnitude - c.radius * c.radius, disc = b * b - q;
                if (q <= 0 || disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t >= 0 && t <= maxDistance) { maxDistance = t; hitInfo = new RaycastHit { transform = c.transform, distance = t }; }
            }
            return hitInfo.transform != null;
        }

        // One fixed step: bodies move, then colliders that start to overlap along the way they
        // moved get OnTriggerEnter or OnCollisionEnter.
        internal static void Simulate(float dt)
        {
            step++;
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>())
            {
                var v = rb.velocity + rb.force / rb.mass * dt;
                rb.force = Vector3.zero;
                if (rb.isKinematic) continue;
                if (rb.useGravity) v.y -= 9.81f * dt;
                var p = rb.transform.position + v * dt;
                if (p.y < 0) { p.y = 0; v.y = Math.Max(v.y, 0); }
                if (p.y <= 0 && rb.useGravity)
                {
                    // The ground's friction slows a body resting on it by 0.6 g.
                    float s = (float)Math.Sqrt(v.x * v.x + v.z * v.z), k = s > 0 ? Math.Max(0, 1 - 0.6f * 9.81f * dt / s) : 0;
                    v.x *= k;
                    v.z *= k;
                }
                rb.velocity = v;
                rb.transform.position = p;
            }
            var cs = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            var enter = new List<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    // A pair is tested when either collider has a Rigidbody, kinematic or not.
                    // Here a kinematic body touching a collider without a body still gets
                    // OnCollisionEnter, which Unity never sends for that pair. Only enter messages
                    // are sent; Unity also sends stay and exit messages.
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || !Meet(a, b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) enter.Add((a, b));
                }
            touching = now;
            foreach (var c in cs) { c.last = c.transform.position; c.seen = step; }
            foreach (var (a, b) in enter) { Touch(a, b); Touch(b, a); }
        }

        static Vector3 From(Collider c) => c.seen == step - 1 ? c.last : c.transform.position;

        static bool Meet(Collider a, Collider b)
        {
            Vector3 d0 = From(a) - From(b), m = a.transform.position - b.transform.position - d0;
            float t = m.sqrMagnitude > 0 ? Mathf.Clamp01(-Vector3.Dot(d0, m) / m.sqrMagnitude) : 0;
            return (d0 + m * t).magnitude <= a.radius + b.radius;
        }

        static void Touch(Collider self, Collider other)
        {
            if (!self || !other || !self.gameObject.activeInHierarchy) return;
            if (self.isTrigger || other.isTrigger) Engine.Send(self.gameObject, "OnTriggerEnter", other, false);
            else Engine.Send(self.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject }, false);
        }
    }
}
