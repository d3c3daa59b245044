// Stand-in for the engine's physics queries and bodies (UnityEngine): Physics casts against the box colliders of active objects,
// RaycastHit, Collider, BoxCollider and Rigidbody. There is no simulation: bodies keep their settings and never move.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>Tells whether something lies on the segment from start to end; hitInfo is the nearest hit.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            Vector3 delta = end - start;
            List<RaycastHit> hits = Cast(new Ray(start, delta), 0f, delta.magnitude, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        /// <summary>Fills results with the hits along the ray (nearest first) and returns how many were stored.</summary>
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask)
        {
            return Store(Cast(ray, 0f, maxDistance, layerMask), results);
        }

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance, int layerMask)
        {
            return Cast(ray, radius, maxDistance, layerMask).ToArray();
        }

        public static int SphereCastNonAlloc(Ray ray, float radius, RaycastHit[] results, float maxDistance, int layerMask)
        {
            return Store(Cast(ray, radius, maxDistance, layerMask), results);
        }

        static int Store(List<RaycastHit> hits, RaycastHit[] results)
        {
            int count = Mathf.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++)
                results[i] = hits[i];
            return count;
        }

        /// <summary>Every enabled collider on an active object of the mask's layers that the swept sphere meets, nearest first.</summary>
        static List<RaycastHit> Cast(Ray ray, float radius, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            if (ray.direction == Vector3.zero)
                return hits;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0)
                    continue;
                if (collider.Sweep(ray, radius, maxDistance, out float distance, out Vector3 point))
                    hits.Add(new RaycastHit(collider, point, distance));
            }
            return hits.OrderBy(h => h.distance).ToList();
        }
    }

    public struct RaycastHit
    {
        readonly Collider hitCollider;
        readonly Vector3 hitPoint;
        readonly float hitDistance;

        internal RaycastHit(Collider collider, Vector3 point, float distance)
        {
            hitCollider = collider;
            hitPoint = point;
            hitDistance = distance;
        }

        public Collider collider
        {
            get { return hitCollider; }
        }

        public Transform transform
        {
            get { return hitCollider != null ? hitCollider.transform : null; }
        }

        public Vector3 point
        {
            get { return hitPoint; }
        }

        public float distance
        {
            get { return hitDistance; }
        }
    }

    /// <summary>A collider with no shape of its own: casts never meet it.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal virtual bool Sweep(Ray ray, float radius, float maxDistance, out float distance, out Vector3 point)
        {
            distance = 0f;
            point = Vector3.zero;
            return false;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>Sweeps a sphere along the ray against the box (in the box's space, the box grown by the radius on each axis).</summary>
        internal override bool Sweep(Ray ray, float radius, float maxDistance, out float distance, out Vector3 point)
        {
            distance = 0f;
            point = Vector3.zero;
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 origin = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 direction = toLocal.MultiplyVector(ray.direction);
            Vector3 scale = transform.lossyScale;
            Vector3 half = new Vector3(
                Mathf.Abs(size.x) * 0.5f + Grow(radius, scale.x),
                Mathf.Abs(size.y) * 0.5f + Grow(radius, scale.y),
                Mathf.Abs(size.z) * 0.5f + Grow(radius, scale.z));
            Vector3 min = center - half, max = center + half;
            float entry = float.NegativeInfinity, exit = maxDistance;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = origin[axis], d = direction[axis];
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < min[axis] || o > max[axis])
                        return false;
                    continue;
                }
                float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                entry = Mathf.Max(entry, t1);
                exit = Mathf.Min(exit, t2);
                if (Mathf.Max(entry, 0f) > exit)
                    return false;
            }
            // A ray that starts inside the box does not meet it; a sphere that starts overlapping it does, at distance 0.
            if (entry < 0f && radius <= 0f)
                return false;
            float enter = Mathf.Max(entry, 0f);
            distance = enter;
            Vector3 reached = origin + direction * enter;
            Vector3 boxMin = center - Abs(size) * 0.5f, boxMax = center + Abs(size) * 0.5f;
            Vector3 onBox = new Vector3(
                Mathf.Clamp(reached.x, boxMin.x, boxMax.x),
                Mathf.Clamp(reached.y, boxMin.y, boxMax.y),
                Mathf.Clamp(reached.z, boxMin.z, boxMax.z));
            point = transform.localToWorldMatrix.MultiplyPoint3x4(onBox);
            return true;
        }

        static float Grow(float radius, float scale)
        {
            return Mathf.Abs(scale) > 1e-8f ? radius / Mathf.Abs(scale) : 0f;
        }

        static Vector3 Abs(Vector3 v)
        {
            return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
        }
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        /// <summary>There is no simulation, so the force moves nothing.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
        }
    }
}
