// Stand-in for NGUI's UISpriteAnimation: a sprite flip-book (nothing is drawn, so playing does nothing).
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public void Play()
    {
    }
}
