// Stand-in for NGUI's UIPanel: the container of widgets, with its draw depth and clip offset.
using UnityEngine;

public class UIPanel : UIRect
{
    public int depth;
    public Vector2 clipOffset;
}
