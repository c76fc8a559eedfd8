// The easing curves that the DOTween and PrimeTween stand-ins share (the standard Penner curves).
using System;

namespace UnityEngine
{
    internal static class EaseCurves
    {
        internal static float Evaluate(string ease, float t)
        {
            double x = t;
            double r = ease switch
            {
                "Linear" => x,
                "InOutSine" => -(Math.Cos(Math.PI * x) - 1) / 2,
                "InQuad" => x * x,
                "OutQuad" => 1 - (1 - x) * (1 - x),
                "InOutQuad" => x < 0.5 ? 2 * x * x : 1 - Math.Pow(-2 * x + 2, 2) / 2,
                "InCubic" => x * x * x,
                "OutCubic" => 1 - Math.Pow(1 - x, 3),
                "OutQuart" => 1 - Math.Pow(1 - x, 4),
                "OutExpo" => x == 1 ? 1 : 1 - Math.Pow(2, -10 * x),
                "OutCirc" => Math.Sqrt(1 - Math.Pow(x - 1, 2)),
                _ => 1 - (1 - x) * (1 - x), // the default of both libraries: OutQuad
            };
            return (float)r;
        }
    }
}
