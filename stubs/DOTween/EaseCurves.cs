// Stand-in for the tween engine's easing equations (DG.Tweening): maps a 0..1 time fraction to an eased 0..1 progress.
using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        const float HalfPi = (float) (Math.PI / 2.0);
        const float Pi = (float) Math.PI;
        /// <summary>
        /// Back overshoot is fixed at 1.70158 here, so every Back ease overshoots by the same
        /// amount; DOTween's SetEase(ease, overshoot) sets it per tween, with this value only as
        /// the default.
        /// </summary>
        const float BackOvershoot = 1.70158f;

        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Unset:
                    return Evaluate(DOTween.defaultEaseType, t);
                case Ease.InSine:
                    return 1f - (float) Math.Cos(t * HalfPi);
                case Ease.OutSine:
                    return (float) Math.Sin(t * HalfPi);
                case Ease.InOutSine:
                    return -((float) Math.Cos(Pi * t) - 1f) / 2f;
                case Ease.InQuad:
                    return In(t, 2);
                case Ease.OutQuad:
                    return Out(t, 2);
                case Ease.InOutQuad:
                    return InOut(t, 2);
                case Ease.InCubic:
                    return In(t, 3);
                case Ease.OutCubic:
                    return Out(t, 3);
                case Ease.InOutCubic:
                    return InOut(t, 3);
                case Ease.InQuart:
                    return In(t, 4);
                case Ease.OutQuart:
                    return Out(t, 4);
                case Ease.InOutQuart:
                    return InOut(t, 4);
                case Ease.InQuint:
                    return In(t, 5);
                case Ease.OutQuint:
                    return Out(t, 5);
                case Ease.InOutQuint:
                    return InOut(t, 5);
                case Ease.InExpo:
                    return t <= 0f ? 0f : (float) Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - (float) Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0f)
                        return 0f;
                    if (t >= 1f)
                        return 1f;
                    return t < 0.5f ? (float) Math.Pow(2, 20 * t - 10) / 2f : (2f - (float) Math.Pow(2, -20 * t + 10)) / 2f;
                case Ease.InCirc:
                    return 1f - (float) Math.Sqrt(Math.Max(0f, 1f - t * t));
                case Ease.OutCirc:
                    return (float) Math.Sqrt(Math.Max(0f, 1f - (t - 1f) * (t - 1f)));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - (float) Math.Sqrt(Math.Max(0f, 1f - 4f * t * t))) / 2f
                        : ((float) Math.Sqrt(Math.Max(0f, 1f - (2f - 2f * t) * (2f - 2f * t))) + 1f) / 2f;
                // Amplitude and period are fixed in these elastic formulas, whereas DOTween lets
                // SetEase(ease, amplitude, period) set them per tween.
                case Ease.InElastic:
                    return InElastic(t);
                case Ease.OutElastic:
                    return OutElastic(t);
                case Ease.InOutElastic:
                    return InOutElastic(t);
                case Ease.InBack:
                    return (BackOvershoot + 1f) * t * t * t - BackOvershoot * t * t;
                case Ease.OutBack:
                {
                    float u = t - 1f;
                    return 1f + (BackOvershoot + 1f) * u * u * u + BackOvershoot * u * u;
                }
                case Ease.InOutBack:
                {
                    float c = BackOvershoot * 1.525f;
                    if (t < 0.5f)
                        return (2f * t) * (2f * t) * ((c + 1f) * 2f * t - c) / 2f;
                    float u = 2f * t - 2f;
                    return (u * u * ((c + 1f) * u + c) + 2f) / 2f;
                }
                case Ease.InBounce:
                    return 1f - OutBounce(1f - t);
                case Ease.OutBounce:
                    return OutBounce(t);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                default:
                    // Linear.
                    return t;
            }
        }

        static float In(float t, int power)
        {
            return (float) Math.Pow(t, power);
        }

        static float Out(float t, int power)
        {
            return 1f - (float) Math.Pow(1f - t, power);
        }

        static float InOut(float t, int power)
        {
            if (t < 0.5f)
                return (float) Math.Pow(2, power - 1) * (float) Math.Pow(t, power);
            return 1f - (float) Math.Pow(-2f * t + 2f, power) / 2f;
        }

        static float InElastic(float t)
        {
            if (t <= 0f)
                return 0f;
            if (t >= 1f)
                return 1f;
            return -(float) Math.Pow(2, 10 * t - 10) * (float) Math.Sin((t * 10f - 10.75f) * (2f * Pi / 3f));
        }

        static float OutElastic(float t)
        {
            if (t <= 0f)
                return 0f;
            if (t >= 1f)
                return 1f;
            return (float) Math.Pow(2, -10 * t) * (float) Math.Sin((t * 10f - 0.75f) * (2f * Pi / 3f)) + 1f;
        }

        static float InOutElastic(float t)
        {
            if (t <= 0f)
                return 0f;
            if (t >= 1f)
                return 1f;
            float s = (float) Math.Sin((20f * t - 11.125f) * (2f * Pi / 4.5f));
            if (t < 0.5f)
                return -((float) Math.Pow(2, 20 * t - 10) * s) / 2f;
            return (float) Math.Pow(2, -20 * t + 10) * s / 2f + 1f;
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1f / d)
                return n * t * t;
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
