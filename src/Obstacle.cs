/*
 * Holds an obstacle's type and spline position and caches its Transform once in Awake.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public ObstacleType m_obstacleType;
    public float m_splinePos;
    [HideInInspector]
    public Transform m_transform;

    public bool ActiveSelf { get { return gameObject.activeSelf; } }

    void Awake()
    {
        m_transform = transform;
    }
}
