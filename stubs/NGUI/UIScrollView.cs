// Stand-in for NGUI's UIScrollView: a scrolled area (nothing is drawn, so there is nothing to update).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public void UpdatePosition()
    {
    }
}
