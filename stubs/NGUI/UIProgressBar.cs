// Stand-in for NGUI's UIProgressBar: a bar whose value stays within 0..1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    float m_value;

    public float value
    {
        get { return m_value; }
        set { m_value = Mathf.Clamp01(value); }
    }
}
