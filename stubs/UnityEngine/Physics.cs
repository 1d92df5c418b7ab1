// Stand-in for Unity's Ray, RaycastHit, Physics, Collider and BoxCollider (not the real engine): rays are tested against box colliders' world-space bounds.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public class Collider : Component
    {
        // Distance along the ray to where it enters this collider, or -1 for a miss.
        internal virtual float Intersect(Ray ray) => -1f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = new Vector3(0f, 0f, 0f);
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override float Intersect(Ray ray)
        {
            // World axis-aligned bounds of the box's eight corners.
            float[] min = { float.MaxValue, float.MaxValue, float.MaxValue };
            float[] max = { float.MinValue, float.MinValue, float.MinValue };
            for (int i = 0; i < 8; i++)
            {
                Vector3 w = transform.TransformPoint(new Vector3(
                    center.x + size.x * ((i & 1) == 0 ? -0.5f : 0.5f),
                    center.y + size.y * ((i & 2) == 0 ? -0.5f : 0.5f),
                    center.z + size.z * ((i & 4) == 0 ? -0.5f : 0.5f)));
                float[] c = { w.x, w.y, w.z };
                for (int a = 0; a < 3; a++)
                {
                    min[a] = Math.Min(min[a], c[a]);
                    max[a] = Math.Max(max[a], c[a]);
                }
            }
            // Slab test.
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float enter = 0f, exit = float.MaxValue;
            for (int a = 0; a < 3; a++)
            {
                if (Math.Abs(d[a]) < 1e-8f)
                {
                    if (o[a] < min[a] || o[a] > max[a]) return -1f;
                    continue;
                }
                float t1 = (min[a] - o[a]) / d[a], t2 = (max[a] - o[a]) / d[a];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
                if (enter > exit) return -1f;
            }
            return enter > 0f ? enter : -1f; // a ray that starts inside a collider does not hit it
        }
    }

    public static class Physics
    {
        // Nearest hit within maxDistance among active colliders whose GameObject.layer bit is set in layerMask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = float.MaxValue;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                float d = c.Intersect(ray);
                if (d >= 0f && d <= maxDistance && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
