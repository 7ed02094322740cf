// Stand-in for NGUI's UICamera: nothing is drawn, so a screen point never hits a widget.
using UnityEngine;

public static class UICamera
{
    public static bool Raycast(Vector3 inPos)
    {
        return false;
    }
}
