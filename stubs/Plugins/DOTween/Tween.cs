// Stand-in for the tween engine's (DOTween's) Tween, Tweener and TweenerCore: one value going from its start (read
// when the tween starts, on its first frame) to its end over the duration, on the frame loop (see TweenRunner).
// Easing: Linear, InQuad and OutQuad are computed; any other easing would run linear. A tween with no SetEase eases
// OutQuad, as the tween engine's default does.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal Action startup;
        internal Action<float> apply;
        internal Action onComplete;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isSpeedBased;
        internal bool isIndependentUpdate;
        internal bool killed;
        private bool started;
        private int completedLoops;
        private float elapsed;

        /// <summary>Sets up a tween on target and hands it to the runner; startup reads the start value on the
        /// first frame, apply sets the value at an eased fraction (0 start, 1 end).</summary>
        internal static T Run<T>(T t, UnityEngine.Object target, float duration, Action startup, Action<float> apply) where T : Tween
        {
            t.target = target;
            t.duration = duration;
            t.startup = startup;
            t.apply = apply;
            TweenRunner.Add(t);
            return t;
        }

        /// <summary>Advances the tween by dt seconds; at the end of the last loop it completes.</summary>
        internal void Step(float dt)
        {
            Begin();
            elapsed += dt;
            if (duration > 0f)
            {
                while (elapsed >= duration && (loops < 0 || completedLoops < loops - 1))
                {
                    elapsed -= duration;
                    completedLoops++;
                }
                if (elapsed < duration)
                {
                    Apply(completedLoops, elapsed / duration);
                    return;
                }
            }
            Complete();
        }

        /// <summary>Kills the tween; with complete, a tween of finite loops first goes to its end and calls OnComplete.</summary>
        internal void Stop(bool complete)
        {
            if (killed)
            {
                return;
            }
            if (complete && loops >= 0)
            {
                Begin();
                Complete();
            }
            killed = true;
        }

        private void Begin()
        {
            if (!started)
            {
                started = true;
                if (startup != null)
                {
                    startup();
                }
            }
        }

        private void Complete()
        {
            Apply(Math.Max(loops, 1) - 1, 1f);
            killed = true;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        private void Apply(int loop, float fraction)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                fraction = 1f - fraction;
            }
            switch (ease)
            {
                case Ease.InQuad:
                    fraction = fraction * fraction;
                    break;
                case Ease.OutQuad:
                    fraction = fraction * (2f - fraction);
                    break;
            }
            apply(fraction);
        }
    }

    public class Tweener : Tween
    {
    }

    /// <summary>The tweener DOPath returns; TPlugOptions holds the options SetOptions sets.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        internal TPlugOptions plugOptions;
    }
}
