// Stands in for the Unity engine's physics: colliders are world-axis boxes or spheres (a CharacterController is
// a box of its size). Each frame a collider of an object with a CharacterController that overlaps
// a trigger sends OnTriggerEnter / OnTriggerExit to both objects. Raycasts hit triggers too.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>World-axis box around the collider.</summary>
        public Bounds bounds { get { Vector3 c, s; Shape(out c, out s); return new Bounds(c, s); } }
        /// <summary>Radius for a sphere, -1 for a box.</summary>
        internal virtual float Radius { get { return -1f; } }
        internal virtual void Shape(out Vector3 center, out Vector3 size) { Box(Vector3.zero, Vector3.one, out center, out size); }
        /// <summary>
        /// Rotation is ignored here: the box stays on the world axes with only the transform's
        /// scale applied, while a Unity BoxCollider turns with its transform.
        /// </summary>
        internal void Box(Vector3 localCenter, Vector3 localSize, out Vector3 center, out Vector3 size)
        {
            center = transform.TransformPoint(localCenter);
            Vector3 s = Vector3.Scale(transform.lossyScale, localSize);
            size = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override void Shape(out Vector3 c, out Vector3 s) { Box(center, size, out c, out s); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override float Radius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
        internal override void Shape(out Vector3 c, out Vector3 s)
        {
            c = transform.TransformPoint(center);
            float r = Radius * 2f;
            s = new Vector3(r, r, r);
        }
    }

    /// <summary>A unit box at the transform, scaled.</summary>
    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public bool isGrounded { get; private set; }

        internal override void Shape(out Vector3 c, out Vector3 s) { Box(center, new Vector3(radius * 2, height, radius * 2), out c, out s); }

        /// <summary>Moves by motion; falling onto the top of a solid (non-trigger) collider stops there and grounds it.</summary>
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            Bounds b = bounds;
            float bottom = b.min.y, top = float.NegativeInfinity;
            isGrounded = false;
            // Only downward motion meets colliders, and only their tops, so walls and ceilings are
            // passed through; Unity's Move stops at and slides along any solid collider, handles
            // steps and slopes, and returns CollisionFlags, where this returns nothing.
            if (motion.y <= 0)
            {
                foreach (Collider c in Physics.All())
                {
                    if (c is CharacterController || c.isTrigger || c.gameObject == gameObject) continue;
                    Bounds o = c.bounds;
                    float t = o.max.y;
                    if (t <= bottom + 0.05f && t >= bottom + motion.y && t > top
                        && b.min.x + motion.x < o.max.x && b.max.x + motion.x > o.min.x
                        && b.min.z + motion.z < o.max.z && b.max.z + motion.z > o.min.z) top = t;
                }
            }
            if (top > float.NegativeInfinity) { motion.y = top - bottom; isGrounded = true; }
            transform.position += motion;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static List<Collider> All()
        {
            var list = new List<Collider>();
            foreach (GameObject go in Loop.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.comps)
                        if (c is Collider && ((Collider)c).enabled) list.Add((Collider)c);
            return list;
        }

        static GameObject Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<CharacterController>() != null) return t.gameObject;
            return null;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a.Radius >= 0 && b.Radius >= 0)
                return (a.bounds.center - b.bounds.center).magnitude < a.Radius + b.Radius;
            if (a.Radius >= 0) return SphereBox(a.bounds.center, a.Radius, b.bounds);
            if (b.Radius >= 0) return SphereBox(b.bounds.center, b.Radius, a.bounds);
            Bounds p = a.bounds, q = b.bounds;
            return p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y && p.min.z < q.max.z && q.min.z < p.max.z;
        }

        static bool SphereBox(Vector3 c, float r, Bounds b)
        {
            Vector3 lo = b.min, hi = b.max;
            var p = new Vector3(Mathf.Clamp(c.x, lo.x, hi.x), Mathf.Clamp(c.y, lo.y, hi.y), Mathf.Clamp(c.z, lo.z, hi.z));
            return (p - c).sqrMagnitude < r * r;
        }

        internal static void Step()
        {
            var all = All();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (Collider m in all)
            {
                GameObject body = Body(m);
                if (body == null) continue;
                foreach (Collider t in all)
                    if (t.isTrigger && t != m && Body(t) != body && Overlap(m, t)
                        && !now.Contains(new KeyValuePair<Collider, Collider>(t, m)))
                        now.Add(new KeyValuePair<Collider, Collider>(m, t));
            }
            var old = touching;
            touching = now;
            foreach (var p in now)
                if (!old.Contains(p) && !old.Contains(new KeyValuePair<Collider, Collider>(p.Value, p.Key))) Send(p, "OnTriggerEnter");
            foreach (var p in old)
                if (!now.Contains(p) && !now.Contains(new KeyValuePair<Collider, Collider>(p.Value, p.Key))
                    && Alive(p.Key) && Alive(p.Value)) Send(p, "OnTriggerExit");
        }

        static bool Alive(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }
        static void Send(KeyValuePair<Collider, Collider> p, string message)
        {
            p.Value.gameObject.SendMessage(message, p.Key, SendMessageOptions.DontRequireReceiver);
            p.Key.gameObject.SendMessage(message, p.Value, SendMessageOptions.DontRequireReceiver);
        }
        internal static void Reset() { touching.Clear(); }

        /// <summary>The nearest collider hit, triggers included; a ray starting inside or on a collider does not hit it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            bool hit = false;
            foreach (Collider c in All())
            {
                float t = c.Radius >= 0 ? RaySphere(origin, d, c.bounds.center, c.Radius) : RayBox(origin, d, c.bounds);
                if (t >= 0 && t <= distance)
                {
                    distance = t;
                    hit = true;
                    hitInfo = new RaycastHit { point = origin + d * t, collider = c };
                }
            }
            return hit;
        }

        static float RayBox(Vector3 o, Vector3 d, Bounds b)
        {
            float lo = float.NegativeInfinity, hi = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { b.min.x, b.min.y, b.min.z }, maxs = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (ds[i] == 0) { if (os[i] < mins[i] || os[i] > maxs[i]) return -1; continue; }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                lo = Math.Max(lo, Math.Min(t1, t2));
                hi = Math.Min(hi, Math.Max(t1, t2));
            }
            return lo <= hi && lo > 1e-4f ? lo : -1;
        }

        static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 m = o - c;
            float b = Vector3.Dot(m, d), q = m.sqrMagnitude - r * r;
            if (q <= 1e-4f) return -1;
            float disc = b * b - q;
            return disc < 0 || -b < 0 ? -1 : -b - (float)Math.Sqrt(disc);
        }

        /// <summary>Colliders touching the sphere whose object's layer is in layerMask.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            var list = new List<Collider>();
            foreach (Collider c in All())
            {
                if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
                bool hit = c.Radius >= 0 ? (c.bounds.center - position).magnitude < c.Radius + radius : SphereBox(position, radius, c.bounds);
                if (hit) list.Add(c);
            }
            return list.ToArray();
        }
    }
}
