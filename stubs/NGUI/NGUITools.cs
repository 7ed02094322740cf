// Stand-in for NGUI's NGUITools: the one helper the game calls.
using UnityEngine;

public static class NGUITools
{
    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }
}
