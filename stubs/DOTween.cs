// Stand-in for DOTween (DG.Tweening), written from the calls in src/: the library can't be had here.
// Tweens advance with the engine's scaled frame time; a tween whose target is destroyed is killed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, OutQuart, OutExpo, OutCirc }

    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool active = true, started;

        // Applies the tween at eased progress p (0..1); start values are read at its first step.
        internal abstract void Apply(float p);
        internal virtual void Begin() { }

        internal void Step(float dt)
        {
            if (!active) return;
            if (target is UnityEngine.Object o && o == null) { active = false; return; }
            if (!started) { started = true; Begin(); }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1f);
            Apply(EaseCurves.Evaluate(ease.ToString(), t));
            if (t < 1) return;
            active = false;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;
        internal Tweener(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.begin = begin; this.apply = apply;
            DOTween.running.Add(this);
        }
        internal override void Begin() => begin?.Invoke();
        internal override void Apply(float p) => apply(p);
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();
        internal Sequence() { ease = Ease.Linear; }
        internal override void Apply(float p)
        {
            // Joined tweens start together, each running for its own duration.
            foreach (Tween c in children.ToArray()) c.Step(Math.Min(duration * p, c.duration) - c.elapsed);
        }
        internal Sequence Add(Tween t)
        {
            DOTween.running.Remove(t);
            children.Add(t);
            duration = Math.Max(duration, t.duration);
            return this;
        }
    }

    public static class DOTween
    {
        internal static List<Tween> running = new List<Tween>();

        internal static void Step(float dt)
        {
            foreach (Tween t in running.ToArray()) t.Step(dt);
            running.RemoveAll(t => !t.active);
        }
        internal static void Reset() => running = new List<Tween>();

        internal static int Kill(object target)
        {
            int n = 0;
            void KillIn(IEnumerable<Tween> list)
            {
                foreach (Tween t in list)
                {
                    if (t is Sequence s) KillIn(s.children);
                    if (t.active && Equals(t.target, target)) { t.active = false; n++; }
                }
            }
            KillIn(running);
            return n;
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            running.Add(s);
            return s;
        }

        // From the value at the first step to endValue; target is what DOKill finds it by.
        internal static Tweener Lerp<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T start = default;
            return new Tweener(target, duration, () => start = getter(), p => setter(lerp(start, endValue, p)));
        }
        internal static float Lerp(float a, float b, float p) => a + (b - a) * p;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Lerp(setter.Target, getter, setter, endValue, duration, Lerp);

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Lerp(setter.Target, getter, setter, endValue, duration, (a, b, p) =>
                new Color(Lerp(a.r, b.r, p), Lerp(a.g, b.g, p), Lerp(a.b, b.b, p), Lerp(a.a, b.a, p)));

        // Random offsets that shrink to nothing; the value ends where it began.
        internal static Tweener Shake(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato)
        {
            Vector3 start = default;
            return new Tweener(target, duration, () => start = getter(), p =>
            {
                if (p >= 1) { setter(start); return; }
                float fade = 1 - p;
                setter(start + new Vector3(strength.x * UnityEngine.Random.Range(-1f, 1f), strength.y * UnityEngine.Random.Range(-1f, 1f),
                    strength.z * UnityEngine.Random.Range(-1f, 1f)) * fade);
            }) { ease = Ease.Linear };
        }
    }

    public static class ShortcutExtensions
    {
        // A one-axis tween: it moves only its own coordinate and leaves the others to whoever moves them.
        static Tweener Axis(Transform t, float duration, float end, DOGetter<float> get, DOSetter<float> set) =>
            DOTween.Lerp(t, get, set, end, duration, DOTween.Lerp);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) => Axis(target, duration, endValue,
            () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z));
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) => Axis(target, duration, endValue,
            () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z));
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Lerp(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Vector3.LerpUnclamped);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) => Axis(target, duration, endValue,
            () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z));
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) => Axis(target, duration, endValue,
            () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z));
        public static Tweener DOScaleX(this Transform target, float endValue, float duration) => Axis(target, duration, endValue,
            () => target.localScale.x, x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z));

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10) =>
            DOTween.Shake(target, () => target.localScale, v => target.localScale = v, duration, Vector3.one * strength, vibrato);
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3, int vibrato = 10) =>
            DOTween.Shake(target, () => target.transform.localPosition, v => target.transform.localPosition = v, duration,
                new Vector3(strength, strength, 0), vibrato);

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            DOTween.Lerp(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a),
                endValue, duration, DOTween.Lerp);

        // Kills the tweens on this target (a transform, a renderer, a camera).
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static Sequence Join(this Sequence s, Tween t) => s.Add(t);
    }

    public static class TweenExtensions
    {
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active;
    }
}

namespace DG.Tweening.Plugins.Core.PathCore { internal static class Imported { } }
