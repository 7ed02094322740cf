// Stand-in for NGUI's UIRect: the base of panels and widgets, holding their alpha.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}
