// Stand-in for DOTween's ShortcutExtensions: the Transform tweens the game starts and kills.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOKill returns the number of tweens killed and can complete them first; this
        /// one returns nothing and never completes them.
        /// </summary>
        public static void DOKill(this Transform target)
        {
            Tweener.Kill(target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, delegate
            {
                Vector3 start = target.localPosition;
                return delegate (float f) { target.localPosition = start + (endValue - start) * f; };
            });
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, delegate
            {
                float start = target.localPosition.z;
                return delegate (float f)
                {
                    Vector3 position = target.localPosition;
                    position.z = start + (endValue - start) * f;
                    target.localPosition = position;
                };
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, delegate
            {
                Quaternion start = target.localRotation;
                Quaternion end = Quaternion.Euler(endValue);
                return delegate (float f) { target.localRotation = Quaternion.Slerp(start, end, f); };
            });
        }

        // Fully random directions (the game passes randomness 180), the strength fading to zero over
        // vibrato * duration steps; it ends back at the start position.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            // The randomness argument is never read, whereas DOTween uses it to limit how random
            // the shake directions are.
            int steps = Mathf.Max(2, (int)(vibrato * duration));
            Vector3[] offsets = new Vector3[steps + 1];
            for (int i = 1; i < steps; i++)
            {
                Vector3 direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
                offsets[i] = direction * strength * (1f - (float)i / steps);
            }
            return new Tweener(target, duration, delegate
            {
                Vector3 start = target.localPosition;
                return delegate (float f)
                {
                    float x = f * steps;
                    int i = Mathf.Min((int)x, steps - 1);
                    target.localPosition = start + offsets[i] + (offsets[i + 1] - offsets[i]) * (x - i);
                };
            }).SetEase(Ease.Linear);
        }
    }
}
