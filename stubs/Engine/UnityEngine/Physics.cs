// Stand-in for Unity's physics (UnityEngine): sphere and box colliders, trigger overlap events
// (Enter/Stay/Exit each fixed step), Raycast/RaycastAll (trigger colliders are hit too), layers by
// name and gravity for non-kinematic rigidbodies. Not a physics engine: no contacts or friction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        internal abstract float Cast(Ray ray);
        internal bool Live { get { return enabled && !destroyed && owner.activeInHierarchy; } }
        internal Rigidbody body { get { return owner.components.OfType<Rigidbody>().FirstOrDefault(); } }
        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
        internal override float Cast(Ray ray)
        {
            Vector3 oc = ray.origin - WorldCenter;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - WorldRadius * WorldRadius;
            float disc = b * b - c;
            if (disc < 0) return -1;
            float t = -b - (float)Math.Sqrt(disc);
            return t >= 0 ? t : (c <= 0 ? 0 : -1);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal Vector3 Half { get { return Vector3.Scale(size, transform.lossyScale) / 2; } }
        internal Vector3 ToLocal(Vector3 p) { return Quaternion.Inverse(transform.rotation) * (p - WorldCenter); }
        internal override float Cast(Ray ray)
        {
            Vector3 o = ToLocal(ray.origin), d = Quaternion.Inverse(transform.rotation) * ray.direction, h = Half;
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (Math.Abs(o[i]) > h[i]) return -1; continue; }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return -1;
            }
            return near;
        }
        internal Vector3 Closest(Vector3 p)
        {
            Vector3 l = ToLocal(p), h = Half;
            for (int i = 0; i < 3; i++) l[i] = Mathf.Clamp(l[i], -h[i], h[i]);
            return WorldCenter + transform.rotation * l;
        }
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>Unity's built-in layers, then each new name gets the next free layer.</summary>
        public static int NameToLayer(string name)
        {
            int i = names.IndexOf(name);
            // A name not yet listed is added and given the next layer index here, unlike Unity,
            // which gives -1 for a name not set up in the project's layers.
            if (i < 0) { names.Add(name); i = names.Count - 1; }
            return i;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static List<Collider> All()
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin, ray.direction, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Ray ray = new Ray(origin, direction);
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in All())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // Both shapes' Cast give 0 when the ray starts inside the collider, so such a
                // collider is hit at distance 0, unlike Unity, where a ray does not detect a
                // collider its origin is inside.
                float t = c.Cast(ray);
                if (t >= 0 && t <= maxDistance) hits.Add(new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) });
            }
            // Hits come back sorted nearest first here, while Unity promises no order for
            // RaycastAll.
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        static bool Overlap(Collider a, Collider b)
        {
            SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
            if (sa != null && sb != null)
                return Vector3.Distance(sa.WorldCenter, sb.WorldCenter) < sa.WorldRadius + sb.WorldRadius;
            if (sa == null && sb != null) { Collider t = a; a = b; b = t; sa = sb; }
            BoxCollider box = b as BoxCollider;
            if (sa != null) return Vector3.Distance(box.Closest(sa.WorldCenter), sa.WorldCenter) < sa.WorldRadius;
            BoxCollider ba = (BoxCollider)a;
            // Two boxes are compared as axis-aligned boxes in world space, ignoring both
            // rotations, where Unity tests the boxes as oriented.
            Vector3 ha = ba.Half, hb = box.Half, d = ba.WorldCenter - box.WorldCenter;
            for (int i = 0; i < 3; i++) if (Math.Abs(d[i]) > ha[i] + hb[i]) return false;
            return true;
        }

        static void Tell(Collider to, string message, Collider other)
        {
            if (to.destroyed || !to.owner.activeInHierarchy) return;
            foreach (MonoBehaviour mb in to.owner.components.OfType<MonoBehaviour>().ToList())
                if (mb.enabled) mb.Invoke(message, other);
        }

        /// <summary>One fixed step: gravity, then trigger Enter, Stay and Exit between overlapping pairs.</summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy).ToList())
                foreach (Rigidbody rb in go.components.OfType<Rigidbody>())
                {
                    if (rb.isKinematic) continue;
                    if (rb.useGravity) rb.velocity += gravity * dt;
                    rb.transform.position += rb.velocity * dt;
                }
            List<Collider> all = All();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.owner == b.owner || (!a.isTrigger && !b.isTrigger) || (a.body == null && b.body == null)) continue;
                    if (Overlap(a, b)) now.Add(Tuple.Create(a, b));
                }
            // As in Unity, a pair that starts touching gets OnTriggerEnter and then, in the same step, OnTriggerStay.
            foreach (var p in now.Where(p => !touching.Contains(p)).ToList())
            {
                Tell(p.Item1, "OnTriggerEnter", p.Item2);
                Tell(p.Item2, "OnTriggerEnter", p.Item1);
            }
            foreach (var p in now)
            {
                Tell(p.Item1, "OnTriggerStay", p.Item2);
                Tell(p.Item2, "OnTriggerStay", p.Item1);
            }
            foreach (var p in touching.Where(p => !now.Contains(p)))
            {
                Tell(p.Item1, "OnTriggerExit", p.Item2);
                Tell(p.Item2, "OnTriggerExit", p.Item1);
            }
            touching = now;
        }
    }
}
