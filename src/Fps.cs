/*
 * Draws a frames-per-second readout in the top-left corner, refreshed about once per second.
 */
using UnityEngine;

public class Fps : MonoBehaviour {

    float count;
    public Color textColor = Color.white;
    string label = string.Empty;
    GUIStyle style = new GUIStyle();
    float m_time;

    void Update()
    {
        count++;
        // Unscaled time keeps the reading right when Time.timeScale changes.
        m_time += Time.unscaledDeltaTime;
        if (m_time >= 1f)
        {
            // For example, 61 frames over 1.02 seconds gives 60 FPS.
            label = string.Format("{0} FPS", Mathf.RoundToInt(count / m_time));
            count = 0;
            m_time = 0f;
        }
    }

    void OnGUI()
    {
        style.normal.textColor = textColor;
        GUI.Label(new Rect(10, 10, 200, 40), label, style);
    }
}
