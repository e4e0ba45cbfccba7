// Stand-in for the Unity engine (UnityEngine): colliders, rays, planes and layers. There is no physics world, so
// Physics raycasts report no hit; Plane and Bounds intersections are computed for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public struct Ray {
        private Vector3 dir;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
        public Vector3 GetPoint(float distance) { return origin + dir * distance; }
        public override string ToString() { return "Origin: " + origin + ", Dir: " + dir; }
    }

    public struct RaycastHit {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct Plane {
        private Vector3 n;
        public Plane(Vector3 inNormal, Vector3 inPoint) { n = inNormal.normalized; distance = -Vector3.Dot(n, inPoint); }
        public Plane(Vector3 inNormal, float d) { n = inNormal.normalized; distance = d; }
        public Plane(Vector3 a, Vector3 b, Vector3 c) { n = Vector3.Cross(b - a, c - a).normalized; distance = -Vector3.Dot(n, a); }
        public Vector3 normal { get { return n; } set { n = value; } }
        public float distance { get; set; }
        public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(n, point) + distance; }
        public bool GetSide(Vector3 point) { return GetDistanceToPoint(point) > 0f; }
        /// <summary>Distance along the ray to the plane; false (enter 0) when parallel, false with a negative enter when behind.</summary>
        public bool Raycast(Ray ray, out float enter) {
            float a = Vector3.Dot(ray.direction, n), num = -Vector3.Dot(ray.origin, n) - distance;
            if (Mathf.Approximately(a, 0f)) { enter = 0f; return false; }
            enter = num / a;
            return enter > 0f;
        }
    }

    public struct LayerMask {
        private static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
        /// <summary>Layer of a name; a name not seen before gets the next free user layer (8 and up), as a project would define it.</summary>
        public static int NameToLayer(string layerName) {
            // A name Unity does not know gives -1 there, but here it is defined on first use as
            // the next user layer, and GetMask counts it too.
            int i = names.IndexOf(layerName);
            if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
            while (names.Count < 8) names.Add("");
            if (names.Count >= 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
        public static int GetMask(params string[] layerNames) { int mask = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; } return mask; }
    }

    public class Collider : Component {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>
        /// A plain Collider is a zero-size box at the transform's position here, while Unity's
        /// bounds follow the collider's real shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = new RaycastHit();
            Bounds b = bounds;
            if (!enabled || !IntersectRay(b, ray, out float d) || d > maxDistance) return false;
            // The normal is the reversed ray direction, not the normal of the surface hit as Unity
            // reports.
            hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, normal = -ray.direction, collider = this };
            return true;
        }
        private static bool IntersectRay(Bounds b, Ray r, out float distance) {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++) {
                float o = r.origin[i], d = r.direction[i], lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) { distance = 0; return false; } continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            // A ray starting inside the box hits at distance 0 here, while Unity raycasts do not
            // detect a collider the ray starts in.
            distance = Math.Max(0f, tmin);
            return tmax >= Math.Max(0f, tmin);
        }
    }

    public class BoxCollider : Collider {
        [SerializeField] private Vector3 m_Center;   // serialized as in Unity, so a prefab's JSON can size the box
        [SerializeField] private Vector3 m_Size = Vector3.one;
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
        /// <summary>
        /// Rotation is ignored here, unlike Unity, whose bounds enclose the rotated box.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }

    /// <summary>Raycasts test the rays against the box bounds of the enabled colliders in the scene (no physics simulation).</summary>
    public static class Physics {
        public const int DefaultRaycastLayers = -5;
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (((1 << c.gameObject.layer) & layerMask) != 0 && c.Raycast(ray, out RaycastHit h, maxDistance)) hits.Add(h);
            // Hits come back nearest first here, while Unity gives RaycastAll results in no set
            // order.
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Raycast(ray, out RaycastHit _, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
            return Raycast(new Ray(origin, direction), out RaycastHit _, maxDistance, layerMask);
        }
    }
}
