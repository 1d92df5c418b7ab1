// Stand-in for DOTween's extension methods (not the real library): settings, control, and the Transform/Material shortcuts.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independent = isIndependentUpdate;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.ease = Ease.INTERNAL_Custom;
            t.curve = animCurve;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops < -1 ? -1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            t.owner = s;
            s.items.Add(t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed)
                return;
            if (complete)
                t.Complete();
            t.killed = true;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.paused = false;
            return t;
        }

        public static void TogglePause(this Tween t)
        {
            t.paused = !t.paused;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float x)
        {
            return a + (b - a) * x;
        }

        static Color Lerp(Color a, Color b, float x)
        {
            return new Color(a.r + (b.r - a.r) * x, a.g + (b.g - a.g) * x, a.b + (b.b - a.b) * x, a.a + (b.a - a.a) * x);
        }

        /// <summary>
        /// snapping is ignored here and in DOMove in this stub, unlike DOTween, which rounds the
        /// tweened values to whole numbers when snapping is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.localPosition, a => endValue, v => target.localPosition = v, Lerp, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.position, a => endValue, v => target.position = v, Lerp, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(() => target.localScale, a => endValue, v => target.localScale = v, Lerp, duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // In this stub, WorldAxisAdd adds endValue to the local Euler angles just as
            // LocalAxisAdd does, unlike DOTween, which applies the added rotation about the world
            // axes.
            Func<Vector3, Vector3> end = a => mode >= RotateMode.WorldAxisAdd ? a + endValue
                : mode == RotateMode.FastBeyond360 ? endValue
                : new Vector3(Near(a.x, endValue.x), Near(a.y, endValue.y), Near(a.z, endValue.z));
            return DOTween.Make(() => target.localEulerAngles, end, v => target.localEulerAngles = v, Lerp, duration);
        }

        // The end angle nearest to the start angle, so Fast turns the short way round.
        static float Near(float from, float to)
        {
            float d = ((to - from) % 360 + 540) % 360 - 180;
            return from + d;
        }

        /// <summary>
        /// randomness and snapping are ignored here and in DOShakeScale in this stub, unlike
        /// DOTween, where randomness varies the direction of each shake step and snapping rounds
        /// the values.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return Shake(() => target.localPosition, v => target.localPosition = v, duration, strength, vibrato, fadeOut);
        }

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            return Shake(() => target.localScale, v => target.localScale = v, duration, strength, vibrato, fadeOut);
        }

        // Random offsets (vibrato per second, shrinking when fadeOut) around the start value, back to it at the end.
        static Tweener Shake(Func<Vector3> get, Core.DOSetter<Vector3> set, float duration, float strength, int vibrato, bool fadeOut)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            Vector3[] offsets = new Vector3[n + 1];
            System.Random r = new System.Random();
            for (int i = 1; i < n; i++)
            {
                float s = strength * (fadeOut ? 1 - (float)i / n : 1);
                offsets[i] = new Vector3((float)(r.NextDouble() * 2 - 1) * s, (float)(r.NextDouble() * 2 - 1) * s, (float)(r.NextDouble() * 2 - 1) * s);
            }
            Tweener t = DOTween.Make(get, a => a, set, (a, b, x) =>
            {
                float f = Math.Clamp(x - (float)Math.Floor(x), 0, 1) * n;
                if (x >= 1 && f == 0)
                    return a;
                int i = Math.Min((int)f, n - 1);
                return a + Lerp(offsets[i], offsets[i + 1], f - i);
            }, duration);
            return t.SetEase(Ease.Linear);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return DOTween.Make(() => target.color, a => new Color(a.r, a.g, a.b, endValue), c => target.color = c, Lerp, duration);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.Make(() => target.color, a => endValue, c => target.color = c, Lerp, duration);
        }
    }
}
