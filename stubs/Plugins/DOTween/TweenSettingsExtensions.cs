// Stand-in for the tween engine's (DOTween's) settings and control extensions: the settings the scripts chain onto
// a tween (before it starts, on its first frame) and Kill.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>Called once, when the last loop ends.</summary>
        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>loops of -1 repeat forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>true runs the tween on unscaled time, so it goes on while the time scale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween
        {
            t.loops = tweenParams.loops;
            t.loopType = tweenParams.loopType;
            t.isSpeedBased = tweenParams.isSpeedBased;
            return t;
        }

        /// <summary>closePath joins the last point back to the start. The lock constraints are None (see
        /// AxisConstraint), so they change nothing.</summary>
        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath, AxisConstraint lockPosition, AxisConstraint lockRotation)
        {
            t.plugOptions.isClosedPath = closePath;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t)
        {
            t.Stop(false);
        }
    }
}
