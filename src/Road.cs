/*
 * Holds one road segment: an index, its spline, a link to the next segment and a material list. It
 * exposes the spline's last control point, and ResetRoad hides the segment.
 */
using System.Collections.Generic;
using UnityEngine;

public class Road : MonoBehaviour
{
    [SerializeField]
    private int m_idx;
    [SerializeField]
    [Header("자식에 있는 Spline을 등록해주세요")]
    private Battlehub.SplineEditor.SplineBase m_spline;
    public Road m_nextRoad;
    [HideInInspector]
    public Transform m_transform;
    Renderer m_render;
    [SerializeField]
    private List<Material> m_matList;

    public int IDX
    {
        get
        {
            return m_idx;
        }
    }
    public Battlehub.SplineEditor.SplineBase Spline
    {
        get
        {
            return m_spline;
        }
    }

    /// <summary>
    /// m_transform stays null when no spline is assigned.
    /// </summary>
    void Awake()
    {
        if(m_spline == null)
        {
            return;
        }
        m_transform = transform;
    }

    void Start()
    {
        m_render = GetComponent<Renderer>();
    }


    /// <summary>
    /// Reads index ControlPointCount − 1, so the spline needs at least one control point.
    /// </summary>
    public Vector3 GetLastPoint()
    {
        return m_spline.GetControlPoint(m_spline.ControlPointCount - 1);
    }

    public void ResetRoad()
    {
        gameObject.SetActive(false);
    }
}
