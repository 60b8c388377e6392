// Stands in for the Unity engine: Physics queries against the scene's colliders, RaycastHit,
// LayerMask and the collider shapes. No simulation; rays and overlaps only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
    }

    public static class Physics
    {
        // Every layer but "Ignore Raycast" (2).
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;

        // Enabled colliders on active scene objects whose layer is in the mask.
        static IEnumerable<Collider> Candidates(int layerMask)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0) yield return c;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, float distance, int layerMask)
        {
            RaycastHit hitInfo;
            return Raycast(ray, out hitInfo, distance, layerMask);
        }

        // The nearest collider the ray enters within distance; a ray starting inside a collider
        // does not hit it.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 direction = ray.direction.normalized;
            Ray r = new Ray(ray.origin, direction);
            bool found = false;
            foreach (Collider c in Candidates(layerMask))
            {
                float d;
                Vector3 n;
                if (!c.Cast(r, out d, out n) || d > distance) continue;
                distance = d;
                hitInfo.m_Collider = c;
                hitInfo.distance = d;
                hitInfo.point = ray.origin + direction * d;
                hitInfo.normal = n;
                found = true;
            }
            return found;
        }

        // Colliders whose world bounds touch the sphere.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var found = new List<Collider>();
            foreach (Collider c in Candidates(layerMask))
            {
                Vector3 min, max;
                c.WorldBox(out min, out max);
                float dx = position.x - Math.Clamp(position.x, min.x, max.x);
                float dy = position.y - Math.Clamp(position.y, min.y, max.y);
                float dz = position.z - Math.Clamp(position.z, min.z, max.z);
                if (dx * dx + dy * dy + dz * dz <= radius * radius) found.Add(c);
            }
            return found.ToArray();
        }

        internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        internal static float MaxAbs(float a, float b) { return Math.Max(Math.Abs(a), Math.Abs(b)); }

        // Ray (normalised direction) against a sphere; false when the origin is inside.
        internal static bool SphereCast(Vector3 center, float radius, Ray ray, out float distance, out Vector3 normal)
        {
            // Unlike Unity's public Physics.SphereCast, which sweeps a sphere along a ray, this
            // internal helper only intersects a ray with a sphere that stays in place.
            distance = 0f;
            normal = Vector3.zero;
            Vector3 m = ray.origin - center;
            float b = Dot(m, ray.direction);
            float c = Dot(m, m) - radius * radius;
            if (c <= 0f || b > 0f) return false;
            float disc = b * b - c;
            if (disc < 0f) return false;
            distance = -b - MathF.Sqrt(disc);
            normal = (ray.origin + ray.direction * distance - center) / radius;
            return true;
        }

        // Ray against the box center +- size/2 in the transform's local space (position, rotation,
        // lossyScale); false when the origin is inside.
        internal static bool BoxCast(Transform t, Vector3 center, Vector3 size, Ray ray, out float distance, out Vector3 normal)
        {
            // Unlike Unity's public Physics.BoxCast, which sweeps a box along a direction, this
            // internal helper only intersects a ray with a box that stays in place.
            distance = 0f;
            normal = Vector3.zero;
            Vector3 s = t.lossyScale;
            Quaternion inverse = Quaternion.Inverse(t.rotation);
            Vector3 o = inverse * (ray.origin - t.position);
            Vector3 d = inverse * ray.direction;
            float[] origin = { o.x / s.x - center.x, o.y / s.y - center.y, o.z / s.z - center.z };
            float[] dir = { d.x / s.x, d.y / s.y, d.z / s.z };
            float[] half = { size.x * 0.5f, size.y * 0.5f, size.z * 0.5f };
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (dir[i] == 0f)
                {
                    if (origin[i] < -half[i] || origin[i] > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - origin[i]) / dir[i];
                float t2 = (half[i] - origin[i]) / dir[i];
                float faceSign = -1f;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                    faceSign = 1f;
                }
                if (t1 > tMin)
                {
                    tMin = t1;
                    axis = i;
                    sign = faceSign;
                }
                if (t2 < tMax) tMax = t2;
            }
            if (axis < 0 || tMin > tMax || tMin < 0f) return false;
            distance = tMin;
            float[] n = new float[3];
            n[axis] = sign / (axis == 0 ? s.x : axis == 1 ? s.y : s.z);
            normal = (t.rotation * new Vector3(n[0], n[1], n[2])).normalized;
            return true;
        }

        // World min/max of the local box center +- size/2 under the transform.
        internal static void BoxBounds(Transform t, Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            max = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3(center.x + size.x * ((i & 1) == 0 ? -0.5f : 0.5f),
                                             center.y + size.y * ((i & 2) == 0 ? -0.5f : 0.5f),
                                             center.z + size.z * ((i & 4) == 0 ? -0.5f : 0.5f));
                Vector3 p = t.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual bool Cast(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }

        internal virtual void WorldBox(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
        {
            return Physics.BoxCast(transform, center, size, ray, out distance, out normal);
        }

        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            Physics.BoxBounds(transform, center, size, out min, out max);
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        // 0 = X, 1 = Y, 2 = Z axis of the transform.
        public int direction = 1;

        // World end points of the inner segment and the world radius.
        void Segment(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = transform.lossyScale;
            Vector3 axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
            float along = direction == 0 ? Math.Abs(s.x) : direction == 2 ? Math.Abs(s.z) : Math.Abs(s.y);
            r = radius * (direction == 0 ? Physics.MaxAbs(s.y, s.z) : direction == 2 ? Physics.MaxAbs(s.x, s.y) : Physics.MaxAbs(s.x, s.z));
            float half = Math.Max(0f, height * along * 0.5f - r);
            Vector3 c = transform.TransformPoint(center);
            Vector3 worldAxis = (transform.rotation * axis) * half;
            a = c - worldAxis;
            b = c + worldAxis;
        }

        internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 a, b;
            float r;
            Segment(out a, out b, out r);
            distance = float.PositiveInfinity;
            normal = Vector3.zero;
            Vector3 ab = b - a;
            float length2 = Physics.Dot(ab, ab);
            Vector3 ao = ray.origin - a;
            float along = length2 > 0f ? Math.Clamp(Physics.Dot(ao, ab) / length2, 0f, 1f) : 0f;
            Vector3 offset = ao - ab * along;
            if (Physics.Dot(offset, offset) <= r * r) return false;
            float d;
            Vector3 n;
            if (Physics.SphereCast(a, r, ray, out d, out n) && d < distance)
            {
                distance = d;
                normal = n;
            }
            if (Physics.SphereCast(b, r, ray, out d, out n) && d < distance)
            {
                distance = d;
                normal = n;
            }
            if (length2 > 0f)
            {
                Vector3 dirPerp = ray.direction - ab * (Physics.Dot(ray.direction, ab) / length2);
                Vector3 originPerp = ao - ab * (Physics.Dot(ao, ab) / length2);
                float qa = Physics.Dot(dirPerp, dirPerp);
                float qb = 2f * Physics.Dot(dirPerp, originPerp);
                float qc = Physics.Dot(originPerp, originPerp) - r * r;
                float disc = qb * qb - 4f * qa * qc;
                if (qa > 0f && disc >= 0f)
                {
                    d = (-qb - MathF.Sqrt(disc)) / (2f * qa);
                    Vector3 p = ray.origin + ray.direction * d;
                    float s = Physics.Dot(p - a, ab) / length2;
                    if (d >= 0f && s >= 0f && s <= 1f && d < distance)
                    {
                        distance = d;
                        normal = (p - (a + ab * s)).normalized;
                    }
                }
            }
            return distance < float.PositiveInfinity;
        }

        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 a, b;
            float r;
            Segment(out a, out b, out r);
            min = new Vector3(Math.Min(a.x, b.x) - r, Math.Min(a.y, b.y) - r, Math.Min(a.z, b.z) - r);
            max = new Vector3(Math.Max(a.x, b.x) + r, Math.Max(a.y, b.y) + r, Math.Max(a.z, b.z) + r);
        }
    }

}
