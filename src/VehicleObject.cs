/*
 * Holds a vehicle index and its smoke particles; TurnSpeed reads the matching DataManager vehicle
 * entry on every access, or gives 0 when none matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehicleObject : MonoBehaviour
{
    public int m_idx;
    [HideInInspector]
    public Transform m_transform;
    [SerializeField]
    private ParticleSystem m_smokeEffect;

    public ParticleSystem SmokeEffect { get { return m_smokeEffect; } }

    public float TurnSpeed
    {
        get
        {
            List<VehicleData> table = DataManager.Instance.m_vehicleDataTable;
            for (int i = 0; i < table.Count; i++)
            {
                if (table[i].m_idx == m_idx)
                    return table[i].m_turnSpeed;
            }
            return 0f;
        }
    }

    void Awake()
    {
        m_transform = transform;
    }

    public void PlayEffect()
    {
        // The object is activated first because a particle system on an inactive GameObject does
        // not play; StopEffect leaves the object active.
        m_smokeEffect.gameObject.SetActive(true);
        m_smokeEffect.Play();
    }

    public void StopEffect()
    {
        m_smokeEffect.Stop();
    }
}
