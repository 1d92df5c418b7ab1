// Stand-in for DOTween's Tween, Tweener, Sequence and DOTween (not the real library): tweens run each frame from a hidden updater component.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration, delay, delayDone, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool independent, paused, killed, started;
        internal Sequence owner;
        internal TweenCallback onUpdate, onComplete;

        // Runs dt seconds; returns the time left over once the tween completes, or -1 while it runs.
        internal float Advance(float dt)
        {
            if (killed)
                return dt;
            if (delayDone < delay)
            {
                delayDone += dt;
                if (delayDone < delay)
                    return -1;
                dt = delayDone - delay;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            return Run(dt);
        }

        internal void Complete()
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            GoToEnd();
            onUpdate?.Invoke();
            Finish();
        }

        internal void Finish()
        {
            killed = true;
            onComplete?.Invoke();
        }

        internal virtual void Startup() { }
        internal abstract float Run(float dt);
        internal abstract void GoToEnd();
    }

    public abstract class Tweener : Tween
    {
        internal override float Run(float dt)
        {
            elapsed += dt;
            float total = loops < 0 ? float.PositiveInfinity : duration * loops;
            bool done = elapsed >= total;
            if (duration <= 0)
                Sample(Math.Max(loops, 1) - 1, 1);
            else if (done)
                Sample(loops - 1, 1);
            else
            {
                int k = (int)(elapsed / duration);
                Sample(k, (elapsed - k * duration) / duration);
            }
            onUpdate?.Invoke();
            if (!done || killed)
                return -1;
            Finish();
            return elapsed - total;
        }

        internal override void GoToEnd()
        {
            Sample(Math.Max(loops, 1) - 1, 1);
        }

        // Loop k at position p (0..1) of that loop.
        void Sample(int k, float p)
        {
            if (loopType == LoopType.Yoyo && k % 2 == 1)
                Apply(Eases.Evaluate(this, 1 - p));
            else
                Apply(Eases.Evaluate(this, p) + (loopType == LoopType.Incremental ? k : 0));
        }

        // x is the eased factor: 0 at the start value, 1 at the end, 1 + k after k incremental loops.
        internal abstract void Apply(float x);
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        internal Func<T> getStart;
        internal Func<T, T> getEnd;
        internal Func<T, T, float, T> lerp;
        internal DOSetter<T> setter;
        T from, to;

        internal override void Startup()
        {
            from = getStart();
            to = getEnd(from);
        }

        internal override void Apply(float x)
        {
            setter(lerp(from, to, x));
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        int index;

        /// <summary>
        /// Loops set on a Sequence are ignored in this stub, so it plays its items once, unlike
        /// DOTween, which repeats the whole sequence.
        /// </summary>
        internal override float Run(float dt)
        {
            while (index < items.Count)
            {
                dt = items[index].Advance(dt);
                if (dt < 0)
                {
                    onUpdate?.Invoke();
                    return -1;
                }
                index++;
            }
            onUpdate?.Invoke();
            if (killed)
                return -1;
            Finish();
            return dt;
        }

        internal override void GoToEnd()
        {
            for (; index < items.Count; index++)
                items[index].Kill(true);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static DOTweenUpdater updater;

        internal static T Add<T>(T t) where T : Tween
        {
            if (updater == null)
            {
                active.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenUpdater>();
            }
            active.Add(t);
            return t;
        }

        internal static Tweener Make<T>(Func<T> getStart, Func<T, T> getEnd, DOSetter<T> setter, Func<T, T, float, T> lerp, float duration)
        {
            return Add(new ValueTweener<T> { getStart = getStart, getEnd = getEnd, setter = setter, lerp = lerp, duration = duration });
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(() => getter(), a => endValue, setter, (a, b, x) => a + (b - a) * x, duration);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make(() => getter(), a => endValue, setter, (a, b, x) => (int)Math.Round(a + (b - a) * x), duration);
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Make(() => startValue, a => endValue, setter, (a, b, x) => a + (b - a) * x, duration);
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }
    }

    // The hidden component that ticks the running tweens once a frame.
    internal class DOTweenUpdater : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween t in DOTween.active.ToArray())
            {
                if (!t.killed && t.owner == null && !t.paused)
                    t.Advance(t.independent ? Time.unscaledDeltaTime : Time.deltaTime);
                if (t.killed || t.owner != null)
                    DOTween.active.Remove(t);
            }
        }
    }

    internal static class Eases
    {
        internal static float Evaluate(Tween t, float p)
        {
            Ease e = t.ease;
            if (e == Ease.INTERNAL_Custom && t.curve != null)
            {
                Keyframe[] keys = t.curve.keys;
                return t.curve.Evaluate(p * (keys.Length > 0 ? keys[keys.Length - 1].time : 1));
            }
            // Flash, InFlash, OutFlash and InOutFlash fall through to linear here, unlike DOTween,
            // where these eases make the value flash back and forth.
            if (e < Ease.InSine || e > Ease.InOutBounce)
                return p;
            int family = (e - Ease.InSine) / 3, kind = (e - Ease.InSine) % 3;
            if (kind == 0)
                return In(family, p);
            if (kind == 1)
                return 1 - In(family, 1 - p);
            return p < 0.5f ? In(family, 2 * p) / 2 : 1 - In(family, 2 - 2 * p) / 2;
        }

        // The "in" form of each family: Sine, Quad, Cubic, Quart, Quint, Expo, Circ, Elastic, Back, Bounce.
        static float In(int family, float p)
        {
            switch (family)
            {
                case 0: return 1 - (float)Math.Cos(p * Math.PI / 2);
                case 1: case 2: case 3: case 4: return (float)Math.Pow(p, family + 1);
                case 5: return p == 0 ? 0 : (float)Math.Pow(2, 10 * (p - 1));
                case 6: return 1 - (float)Math.Sqrt(1 - p * p);
                case 7: return p == 0 || p == 1 ? p : -(float)(Math.Pow(2, 10 * (p - 1)) * Math.Sin((p - 1.075) * 2 * Math.PI / 0.3));
                case 8: return p * p * (2.70158f * p - 1.70158f);
                default: return 1 - OutBounce(1 - p);
            }
        }

        static float OutBounce(float p)
        {
            if (p < 1 / 2.75f) return 7.5625f * p * p;
            if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
            if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
            p -= 2.625f / 2.75f;
            return 7.5625f * p * p + 0.984375f;
        }
    }
}
