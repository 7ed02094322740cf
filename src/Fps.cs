using UnityEngine;

public class Fps : MonoBehaviour {

    float count;
    public Color textColor = Color.white;
    string label = string.Empty;
    GUIStyle style = new GUIStyle();
}
