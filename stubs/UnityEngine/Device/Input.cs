// Stand-in for UnityEngine's Input and KeyCode: the touch screen (as mouse button 0) and the back
// key, as the host sets them before each frame with SetState.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        static bool s_pressed;
        static bool s_wasPressed;
        static bool s_back;
        static Vector3 s_position;

        static Input()
        {
            Engine.OnReset += () =>
            {
                s_pressed = false;
                s_wasPressed = false;
                s_back = false;
                s_position = Vector3.zero;
            };
        }

        public static void SetState(bool pressed, Vector3 position, bool back)
        {
            s_wasPressed = s_pressed;
            s_pressed = pressed;
            s_position = position;
            s_back = back;
        }

        public static Vector3 mousePosition
        {
            get { return s_position; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_pressed && !s_wasPressed;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !s_pressed && s_wasPressed;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Escape && s_back;
        }
    }
}
