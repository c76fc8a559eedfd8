// Stand-in for PrimeTween, written from the calls in src/ (PlantMaterial's material flashes): the
// library can't be had here. Tweens advance with the engine's scaled frame time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrimeTween
{
    /// <summary>
    /// Only two eases here, where PrimeTween's Ease offers the full set of curves.
    /// </summary>
    public enum Ease { Default, OutCirc }

    [Serializable]
    public struct TweenSettings
    {
        public float duration;
        public Ease ease;
        public TweenSettings(float duration, Ease ease = Ease.Default) { this.duration = duration; this.ease = ease; }
    }

    [Serializable]
    public struct TweenSettings<T> where T : struct
    {
        public T startValue;
        public T endValue;
        public TweenSettings settings;
        public TweenSettings(T startValue, T endValue, TweenSettings settings)
        {
            this.startValue = startValue; this.endValue = endValue; this.settings = settings;
        }
    }

    public struct Tween
    {
        sealed class Running
        {
            internal Material material;
            internal int propertyId;
            internal TweenSettings<float> settings;
            internal float elapsed;
            internal bool alive = true;
            internal Action onComplete;
        }

        static List<Running> running = new List<Running>();
        Running tween;

        public void Stop() { if (tween != null) tween.alive = false; }
        public Tween OnComplete(Action onComplete) { if (tween != null) tween.onComplete = onComplete; return this; }

        public static Tween MaterialProperty(Material target, int propertyId, TweenSettings<float> settings)
        {
            var r = new Running { material = target, propertyId = propertyId, settings = settings };
            target.SetFloat(propertyId, settings.startValue);
            running.Add(r);
            return new Tween { tween = r };
        }

        internal static void Step(float dt)
        {
            foreach (Running r in running.ToArray())
            {
                if (!r.alive) continue;
                if (r.material == null) { r.alive = false; continue; }
                r.elapsed += dt;
                float d = r.settings.settings.duration;
                float t = d <= 0 ? 1 : Math.Min(r.elapsed / d, 1f);
                float p = EaseCurves.Evaluate(r.settings.settings.ease.ToString(), t);
                r.material.SetFloat(r.propertyId, r.settings.startValue + (r.settings.endValue - r.settings.startValue) * p);
                if (t < 1) continue;
                r.alive = false;
                r.onComplete?.Invoke();
            }
            running.RemoveAll(r => !r.alive);
        }

        internal static void Reset() => running = new List<Running>();
    }
}
