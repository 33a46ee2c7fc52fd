// Stand-in for DOTween (the tween kit): a small tween runner, not DOTween. Tween, Tweener, the runner and the chain methods.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform m_target;
        internal float m_duration;
        internal float m_delay;
        internal Ease m_ease = Ease.OutQuad;
        internal TweenCallback m_onComplete;
        internal bool m_killed;

        private float m_delayElapsed;
        private float m_elapsed;
        private bool m_started;

        // Set by the shortcut that builds the tween: take the start value, and apply eased progress p (0..1).
        internal Action m_onStart;
        internal Action<float> m_apply;
        internal Action m_applyEnd;

        internal Tween()
        {
        }

        internal void Step(float dt)
        {
            if ((UnityEngine.Object)m_target == null)
            {
                m_killed = true;
                return;
            }
            if (!m_started)
            {
                m_delayElapsed += dt;
                if (m_delayElapsed < m_delay)
                {
                    return;
                }
                dt = m_delayElapsed - m_delay;
                Begin();
            }
            m_elapsed += dt;
            if (m_duration <= 0f || m_elapsed >= m_duration)
            {
                Complete();
                return;
            }
            // Only OutQuad is defined in this stub, so every tween here eases the same way;
            // DOTween offers many more eases.
            m_apply(EaseCurves.Evaluate(m_ease, m_elapsed / m_duration));
        }

        private void Begin()
        {
            m_started = true;
            m_onStart();
        }

        // Sets the end value and calls OnComplete once.
        internal void Complete()
        {
            if (m_killed)
            {
                return;
            }
            if (!m_started)
            {
                Begin();
            }
            m_killed = true;
            if ((UnityEngine.Object)m_target != null)
            {
                m_applyEnd();
            }
            if (m_onComplete != null)
            {
                try
                {
                    m_onComplete();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener()
        {
        }
    }

    // Runs the live tweens on the engine's clock, in creation order.
    internal static class TweenRunner
    {
        private static readonly List<Tween> s_tweens = new List<Tween>();

        static TweenRunner()
        {
            // Tweens here advance only when Engine.OnTweenUpdate fires, not from DOTween's own
            // per-frame component, and Engine.OnReset drops them all without completing them.
            Engine.OnTweenUpdate += Update;
            Engine.OnReset += Clear;
        }

        public static void Add(Tween tween)
        {
            s_tweens.Add(tween);
        }

        public static int Kill(Transform target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in s_tweens.ToArray())
            {
                if (tween.m_killed || !ReferenceEquals(tween.m_target, target))
                {
                    continue;
                }
                count++;
                if (complete)
                {
                    tween.Complete();
                }
                else
                {
                    tween.m_killed = true;
                }
            }
            s_tweens.RemoveAll(t => t.m_killed);
            return count;
        }

        private static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween tween in s_tweens.ToArray())
            {
                if (tween.m_killed)
                {
                    continue;
                }
                try
                {
                    tween.Step(dt);
                }
                catch (Exception e)
                {
                    tween.m_killed = true;
                    Debug.LogException(e);
                }
            }
            s_tweens.RemoveAll(t => t.m_killed);
        }

        private static void Clear()
        {
            s_tweens.Clear();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.m_delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_onComplete = action;
            return t;
        }
    }
}
