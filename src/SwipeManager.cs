/*
 * Turns each mouse press and release into flags that last one frame: Update clears them every
 * frame, and a release that follows a press sets Tap or Swipe.
 */
using UnityEngine;

public class SwipeManager : MonoSingleton<SwipeManager>
{
    const float TAP_DISTANCE = 30f;

    bool m_isPressed;
    Vector3 m_startPos;

    public bool Tap { get; private set; }
    public bool Swipe { get; private set; }
    public bool SwipeLeft { get; private set; }
    public bool SwipeRight { get; private set; }

    void Update()
    {
        Tap = Swipe = SwipeLeft = SwipeRight = false;

        if (Input.GetMouseButtonDown(0))
        {
            m_isPressed = true;
            m_startPos = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0) && m_isPressed)
        {
            m_isPressed = false;
            Vector3 delta = Input.mousePosition - m_startPos;
            // Travel under 30 pixels is a tap: a 20-pixel drag taps, and a 40-pixel one swipes.
            if (delta.magnitude < TAP_DISTANCE)
            {
                Tap = true;
                return;
            }
            Swipe = true;
            // Only a mostly horizontal swipe gets a side; a vertical one, or one with equal x and
            // y, sets Swipe alone.
            if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
            {
                SwipeRight = delta.x > 0f;
                SwipeLeft = !SwipeRight;
            }
        }
    }

    public void ResetAll()
    {
        Tap = Swipe = SwipeLeft = SwipeRight = false;
        m_isPressed = false;
    }
}
