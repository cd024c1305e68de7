// Stand-in for the tween engine's (DOTween's) shortcut extensions: the tweens the scripts start on transforms, the
// camera, materials and rect transforms, and DOKill. Each tween's target is the object it is called on.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.position, v => target.position = v, 0, endValue, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.position, v => target.position = v, 1, endValue, snapping);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.position, v => target.position = v, 2, endValue, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.localPosition, v => target.localPosition = v, 0, endValue, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.localPosition, v => target.localPosition = v, 1, endValue, snapping);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.localPosition, v => target.localPosition = v, 2, endValue, snapping);
        }

        /// <summary>Turns the shortest way to the end angles.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            Vector3 to = endValue;
            return Tween.Run(new Tweener(), target, duration, () =>
            {
                from = target.eulerAngles;
                to = from + new Vector3(Turn(from.x, endValue.x), Turn(from.y, endValue.y), Turn(from.z, endValue.z));
            }, f => target.eulerAngles = from + (to - from) * f);
        }

        /// <summary>mode is FastBeyond360, the only one the scripts pass: the angles go the whole way.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return Vector(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Axis(target, duration, () => target.localScale, v => target.localScale = v, 0, endValue, false);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Axis(target, duration, () => target.localScale, v => target.localScale = v, 1, endValue, false);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength)
        {
            return DOShakePosition(target, duration, new Vector3(strength, strength, strength));
        }

        /// <summary>Shakes the local position up to strength on each axis, vibrato times a second, fading out, and
        /// puts it back where it was at the end.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10)
        {
            Vector3 from = Vector3.zero;
            Vector3 offset = Vector3.zero;
            int step = -1;
            Tweener t = Tween.Run(new Tweener(), target, duration, () => from = target.localPosition, f =>
            {
                int s = (int)(f * duration * vibrato);
                if (f >= 1f)
                {
                    offset = Vector3.zero;
                }
                else if (s != step)
                {
                    step = s;
                    float k = 1f - f;
                    offset = new Vector3(UnityEngine.Random.Range(-1f, 1f) * strength.x, UnityEngine.Random.Range(-1f, 1f) * strength.y, UnityEngine.Random.Range(-1f, 1f) * strength.z) * k;
                }
                target.localPosition = from + offset;
            });
            t.ease = Ease.Linear;
            return t;
        }

        /// <summary>Moves along the points; duration is a speed after SetSpeedBased (see Path).</summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            Path p = new Path(pathType, path, resolution);
            TweenerCore<Vector3, Path, PathOptions> t = new TweenerCore<Vector3, Path, PathOptions>();
            return Tween.Run(t, target, duration, () =>
            {
                p.Begin(target.position, t.plugOptions.isClosedPath);
                if (t.isSpeedBased)
                {
                    t.duration = p.length / t.duration;
                }
            }, f => target.position = p.PointAt(f));
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            float from = 0f;
            return Tween.Run(new Tweener(), target, duration, () => from = target.fieldOfView, f => target.fieldOfView = from + (endValue - from) * f);
        }

        /// <summary>Tweens the material's colour property.</summary>
        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
        {
            Color from = Color.white;
            return Tween.Run(new Tweener(), target, duration, () => from = target.GetColor(property), f => target.SetColor(property, from + (endValue - from) * f));
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue);
        }

        /// <summary>Kills the tweens on this component, its transform or its GameObject; with complete, they first go
        /// to their end and call OnComplete.</summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            // Unlike the tween engine, whose Component.DOKill kills only the tweens targeting that
            // exact component and returns how many it killed, this stub also kills the tweens on
            // the component's transform and its GameObject, and returns nothing. For example,
            // calling it on a script also stops a DOMove started on that script's transform.
            TweenRunner.Kill(complete, target, target.transform, target.gameObject);
        }

        public static void DOKill(this Material target)
        {
            // Unlike the tween engine, whose Material.DOKill also takes a complete flag and
            // returns how many tweens it killed, this stub never completes the tweens it kills and
            // returns nothing.
            TweenRunner.Kill(false, target);
        }

        private static Tweener Vector(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue)
        {
            Vector3 from = Vector3.zero;
            return Tween.Run(new Tweener(), target, duration, () => from = get(), f => set(from + (endValue - from) * f));
        }

        /// <summary>Tweens one axis (0 x, 1 y, 2 z) and leaves the others as they are each frame.</summary>
        private static Tweener Axis(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, int axis, float endValue, bool snapping)
        {
            float from = 0f;
            return Tween.Run(new Tweener(), target, duration, () =>
            {
                Vector3 v = get();
                from = axis == 0 ? v.x : axis == 1 ? v.y : v.z;
            }, f =>
            {
                Vector3 v = get();
                float value = from + (endValue - from) * f;
                if (snapping)
                {
                    value = (float)Math.Round(value);
                }
                if (axis == 0)
                {
                    v.x = value;
                }
                else if (axis == 1)
                {
                    v.y = value;
                }
                else
                {
                    v.z = value;
                }
                set(v);
            });
        }

        /// <summary>The turn from one angle to another the short way, in (-180, 180].</summary>
        private static float Turn(float from, float to)
        {
            float d = ((to - from) % 360f + 360f) % 360f;
            return d > 180f ? d - 360f : d;
        }
    }
}
