// Stand-in for UnityEngine's immediate-mode GUI: GUI.Label keeps the texts drawn in the current
// frame in GUI.Labels for the host's screen print.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static readonly List<string> Labels = new List<string>();
        static int s_frame = -1;

        static GUI()
        {
            Engine.OnReset += () =>
            {
                Labels.Clear();
                s_frame = -1;
            };
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (Time.frameCount != s_frame)
            {
                s_frame = Time.frameCount;
                Labels.Clear();
            }
            Labels.Add(text);
        }
    }
}
