// Stand-in for UnityEngine's physics: Collider, BoxCollider and Rigidbody hold their settings and
// nothing moves; after Update each frame, Triggers sends OnTriggerEnter to an object with a
// Rigidbody whose box begins to overlap another active box, one of the two being a trigger.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal void GetWorldBounds(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 p = t.position;
            Quaternion q = t.rotation;
            Vector3 s = t.lossyScale;
            float cx = center.x * s.x, cy = center.y * s.y, cz = center.z * s.z;
            float hx = Math.Abs(size.x * s.x) * 0.5f, hy = Math.Abs(size.y * s.y) * 0.5f, hz = Math.Abs(size.z * s.z) * 0.5f;
            float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
            float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
            float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
            float m00 = 1f - 2f * (yy + zz), m01 = 2f * (xy - wz), m02 = 2f * (xz + wy);
            float m10 = 2f * (xy + wz), m11 = 1f - 2f * (xx + zz), m12 = 2f * (yz - wx);
            float m20 = 2f * (xz - wy), m21 = 2f * (yz + wx), m22 = 1f - 2f * (xx + yy);
            float wcx = p.x + m00 * cx + m01 * cy + m02 * cz;
            float wcy = p.y + m10 * cx + m11 * cy + m12 * cz;
            float wcz = p.z + m20 * cx + m21 * cy + m22 * cz;
            float ex = Math.Abs(m00) * hx + Math.Abs(m01) * hy + Math.Abs(m02) * hz;
            float ey = Math.Abs(m10) * hx + Math.Abs(m11) * hy + Math.Abs(m12) * hz;
            float ez = Math.Abs(m20) * hx + Math.Abs(m21) * hy + Math.Abs(m22) * hz;
            min = new Vector3(wcx - ex, wcy - ey, wcz - ez);
            max = new Vector3(wcx + ex, wcy + ey, wcz + ez);
        }
    }

    public class Rigidbody : Component
    {
        Vector3 m_relativeForce;
        Vector3 m_relativeTorque;

        public void AddRelativeForce(Vector3 force)
        {
            m_relativeForce += force;
        }

        public void AddRelativeTorque(Vector3 torque)
        {
            m_relativeTorque += torque;
        }

        public void Sleep()
        {
            m_relativeForce = Vector3.zero;
            m_relativeTorque = Vector3.zero;
        }
    }

    internal static class Triggers
    {
        struct Box
        {
            public BoxCollider collider;
            public Vector3 min;
            public Vector3 max;
        }

        static HashSet<(BoxCollider, BoxCollider)> s_overlapping = new HashSet<(BoxCollider, BoxCollider)>();
        static HashSet<(BoxCollider, BoxCollider)> s_next = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly List<Box> s_boxes = new List<Box>();
        static readonly List<int> s_bodies = new List<int>();
        static readonly List<(BoxCollider, BoxCollider)> s_entered = new List<(BoxCollider, BoxCollider)>();

        internal static void Reset()
        {
            s_overlapping.Clear();
        }

        internal static void Step()
        {
            s_boxes.Clear();
            s_bodies.Clear();
            foreach (GameObject go in Engine.AllObjects())
            {
                int first = s_boxes.Count;
                bool body = false;
                foreach (Component c in go.m_components)
                {
                    BoxCollider box = c as BoxCollider;
                    if ((object)box != null)
                    {
                        s_boxes.Add(new Box { collider = box });
                    }
                    else if (c is Rigidbody)
                    {
                        body = true;
                    }
                }
                if (s_boxes.Count == first)
                {
                    continue;
                }
                if (!go.activeInHierarchy)
                {
                    s_boxes.RemoveRange(first, s_boxes.Count - first);
                    continue;
                }
                if (body)
                {
                    for (int i = first; i < s_boxes.Count; i++)
                    {
                        s_bodies.Add(i);
                    }
                }
            }
            s_next.Clear();
            s_entered.Clear();
            if (s_bodies.Count > 0)
            {
                for (int i = 0; i < s_boxes.Count; i++)
                {
                    Box b = s_boxes[i];
                    b.collider.GetWorldBounds(out b.min, out b.max);
                    s_boxes[i] = b;
                }
            }
            foreach (int i in s_bodies)
            {
                Box a = s_boxes[i];
                for (int j = 0; j < s_boxes.Count; j++)
                {
                    Box b = s_boxes[j];
                    if (!a.collider.isTrigger && !b.collider.isTrigger)
                    {
                        continue;
                    }
                    if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y || a.max.z < b.min.z || b.max.z < a.min.z)
                    {
                        continue;
                    }
                    if (IsUnder(b.collider.transform, a.collider.transform))
                    {
                        continue;
                    }
                    var pair = (a.collider, b.collider);
                    s_next.Add(pair);
                    if (!s_overlapping.Contains(pair))
                    {
                        s_entered.Add(pair);
                    }
                }
            }
            var swap = s_overlapping;
            s_overlapping = s_next;
            s_next = swap;
            foreach (var pair in s_entered)
            {
                pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2);
            }
        }

        static bool IsUnder(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
