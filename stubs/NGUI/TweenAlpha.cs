// Stand-in for NGUI's TweenAlpha: tweens the alpha of the UIRect on its GameObject.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration, delay);
        UIRect rect = go.GetComponent<UIRect>();
        comp.from = rect != null ? rect.alpha : 1f;
        comp.to = alpha;
        return comp;
    }

    protected override void OnUpdate(float factor)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null)
            rect.alpha = Mathf.LerpUnclamped(from, to, factor);
    }
}
