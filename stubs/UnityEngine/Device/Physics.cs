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

        /// <summary>
        /// The box in world space: its centre, its three axes and its half sizes along them.
        /// </summary>
        internal void GetWorldBox(out Vector3 centre, Vector3[] axes, out Vector3 half)
        {
            Transform t = transform;
            Quaternion q = t.rotation;
            Vector3 s = t.lossyScale;
            centre = t.position + q * Vector3.Scale(center, s);
            axes[0] = q * Vector3.right;
            axes[1] = q * Vector3.up;
            axes[2] = q * Vector3.forward;
            half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// AddRelativeForce, AddRelativeTorque and Sleep do nothing, unlike Unity, where they
        /// change the body's motion, so no body ever moves here.
        /// </summary>
        public void AddRelativeForce(Vector3 force)
        {
        }

        public void AddRelativeTorque(Vector3 torque)
        {
        }

        public void Sleep()
        {
        }
    }

    internal static class Triggers
    {
        struct Box
        {
            public BoxCollider collider;
            public Vector3 centre;
            public Vector3[] axes;
            public Vector3 half;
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

        /// <summary>
        /// Only BoxCollider components are considered and only OnTriggerEnter is sent, while Unity
        /// also handles other collider shapes and sends OnTriggerStay and OnTriggerExit.
        /// </summary>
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
                // A box belongs to a body only when the Rigidbody sits on the same object, while
                // Unity also attaches colliders on child objects to a parent's Rigidbody.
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
                    b.axes = new Vector3[3];
                    b.collider.GetWorldBox(out b.centre, b.axes, out b.half);
                    s_boxes[i] = b;
                }
            }
            foreach (int i in s_bodies)
            {
                Box a = s_boxes[i];
                for (int j = 0; j < s_boxes.Count; j++)
                {
                    Box b = s_boxes[j];
                    if (a.collider == b.collider || (!a.collider.isTrigger && !b.collider.isTrigger))
                    {
                        continue;
                    }
                    if (!Overlap(a, b))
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
                // The message goes only to the body's object, with the other collider as its
                // argument, while Unity sends it to both objects. When both sides have a
                // Rigidbody, each finds the pair and each gets one message.
                pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2);
            }
        }

        /// <summary>
        /// Separating axes of two oriented boxes: the three axes of each, and the crosses of one's with the other's.
        /// </summary>
        static bool Overlap(Box a, Box b)
        {
            Vector3 d = b.centre - a.centre;
            for (int i = 0; i < 15; i++)
            {
                Vector3 l = i < 3 ? a.axes[i] : i < 6 ? b.axes[i - 3] : Vector3.Cross(a.axes[(i - 6) / 3], b.axes[(i - 6) % 3]);
                if (l.sqrMagnitude > 1e-8f && Math.Abs(Dot(d, l)) > Radius(a, l) + Radius(b, l))
                {
                    return false;
                }
            }
            return true;
        }

        static float Radius(Box b, Vector3 l)
        {
            return Math.Abs(Dot(b.axes[0], l)) * b.half.x + Math.Abs(Dot(b.axes[1], l)) * b.half.y + Math.Abs(Dot(b.axes[2], l)) * b.half.z;
        }

        static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }
    }
}
