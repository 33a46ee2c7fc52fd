// Stand-in for DOTween (the tween kit): a small tween runner, not DOTween. The Transform shortcuts the game calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float to, float duration, bool snapping = false)
        {
            return Move(target, to, duration, snapping, () => target.position.x, x => SetWorldX(target, x));
        }

        public static Tweener DOLocalMoveX(this Transform target, float to, float duration, bool snapping = false)
        {
            return Move(target, to, duration, snapping, () => target.localPosition.x, x => SetLocalX(target, x));
        }

        public static Tweener DOLocalMoveY(this Transform target, float to, float duration, bool snapping = false)
        {
            return Move(target, to, duration, snapping, () => target.localPosition.y, y => SetLocalY(target, y));
        }

        // One coordinate from its value when the tween starts to `to`.
        private static Tweener Move(Transform target, float to, float duration, bool snapping, Func<float> get, Action<float> set)
        {
            float from = 0f;
            return Make(target, duration,
                () => from = get(),
                p => set(Snap(from + (to - from) * p, snapping)),
                () => set(Snap(to, snapping)));
        }

        // Swings around the start along punch, the swings shrinking to nothing; the swing against punch is scaled by elasticity.
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            float cycles = Math.Max(1f, vibrato * duration);
            float back = Mathf.Clamp01(elasticity);
            return Make(target, duration,
                () => start = target.localPosition,
                p =>
                {
                    float wave = (float)Math.Sin(p * cycles * 2.0 * Math.PI);
                    if (wave < 0f)
                    {
                        wave *= back;
                    }
                    target.localPosition = Snap(start + punch * (wave * (1f - p)), snapping);
                },
                () => target.localPosition = start);
        }

        // Moves between random points around the start (in the x/y plane) whose distance fades from strength to nothing.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false)
        {
            // DOTween's DOShakePosition has a fadeOut argument, true by default; this stub has
            // none, so the shake always fades out.
            Vector3 start = Vector3.zero;
            int steps = Math.Max(2, (int)(vibrato * duration));
            Vector3[] points = new Vector3[steps + 1];
            return Make(target, duration,
                () =>
                {
                    start = target.localPosition;
                    float angle = UnityEngine.Random.Range(0f, 360f);
                    for (int i = 1; i < steps; i++)
                    {
                        // Each step heads roughly away from the previous offset, turned by up to +-randomness degrees.
                        angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                        float rad = angle * Mathf.PI / 180f;
                        float size = strength * (1f - (float)i / steps);
                        points[i] = new Vector3(Mathf.Cos(rad) * size, Mathf.Sin(rad) * size, 0f);
                    }
                    points[0] = Vector3.zero;
                    points[steps] = Vector3.zero;
                },
                p =>
                {
                    float f = p * steps;
                    int i = Math.Min(steps - 1, (int)f);
                    Vector3 offset = Vector3.Lerp(points[i], points[i + 1], f - i);
                    target.localPosition = Snap(start + offset, snapping);
                },
                () => target.localPosition = start);
        }

        public static int DOKill(this Transform target, bool complete = false)
        {
            return TweenRunner.Kill(target, complete);
        }

        private static Tweener Make(Transform target, float duration, Action onStart, Action<float> apply, Action applyEnd)
        {
            Tweener tween = new Tweener();
            tween.m_target = target;
            tween.m_duration = duration;
            tween.m_onStart = onStart;
            tween.m_apply = apply;
            tween.m_applyEnd = applyEnd;
            TweenRunner.Add(tween);
            return tween;
        }

        private static void SetWorldX(Transform target, float x)
        {
            Vector3 p = target.position;
            p.x = x;
            target.position = p;
        }

        private static void SetLocalX(Transform target, float x)
        {
            Vector3 p = target.localPosition;
            p.x = x;
            target.localPosition = p;
        }

        private static void SetLocalY(Transform target, float y)
        {
            Vector3 p = target.localPosition;
            p.y = y;
            target.localPosition = p;
        }

        private static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }

        private static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
        }
    }
}
