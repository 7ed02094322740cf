// Stand-in for the spline editor plug-in's SplineBase: control points in local space forming
// CurveCount cubic Bezier curves (3 * CurveCount + 1 points), without twist (GetTwist is always 0);
// points, velocities and directions come out in world space, t running from 0 to 1 over all curves.
// The host fills it with SetControlPoints.
using UnityEngine;

namespace Battlehub.SplineEditor
{
    public class SplineBase : MonoBehaviour
    {
        [SerializeField]
        Vector3[] m_points = new Vector3[0];
        [SerializeField]
        bool m_loop;

        public bool Loop
        {
            get { return m_loop; }
        }

        public int ControlPointCount
        {
            get { return m_points.Length; }
        }

        public int CurveCount
        {
            get { return (m_points.Length - 1) / 3; }
        }

        public void SetControlPoints(Vector3[] points, bool loop)
        {
            m_points = points;
            m_loop = loop;
        }

        public Vector3 GetControlPoint(int index)
        {
            return m_points[index];
        }

        public Vector3 GetPoint(float t)
        {
            int i = ToCurve(ref t);
            float u = 1f - t;
            Vector3 point = m_points[i] * (u * u * u) + m_points[i + 1] * (3f * u * u * t)
                + m_points[i + 2] * (3f * u * t * t) + m_points[i + 3] * (t * t * t);
            return transform.TransformPoint(point);
        }

        public Vector3 GetVelocity(float t)
        {
            int i = ToCurve(ref t);
            float u = 1f - t;
            Vector3 derivative = (m_points[i + 1] - m_points[i]) * (3f * u * u)
                + (m_points[i + 2] - m_points[i + 1]) * (6f * u * t) + (m_points[i + 3] - m_points[i + 2]) * (3f * t * t);
            return transform.TransformPoint(derivative) - transform.position;
        }

        public Vector3 GetDirection(float t)
        {
            return GetVelocity(t).normalized;
        }

        public float GetTwist(float t)
        {
            return 0f;
        }

        // Turns t over the whole spline into the first control point of its curve and t within it.
        int ToCurve(ref float t)
        {
            if (t >= 1f)
            {
                t = 1f;
                return m_points.Length - 4;
            }
            t = Mathf.Clamp01(t) * CurveCount;
            int curve = (int)t;
            t -= curve;
            return curve * 3;
        }
    }
}
