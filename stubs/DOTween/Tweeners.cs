// Stand-in for the tween engine's concrete tweeners and Sequence (DG.Tweening): a getter/setter value tweener, a tweener
// driven by custom steps (paths, shakes, blendable and look-at tweens) and a sequence of timed callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Arithmetic a value tweener needs for one value type.</summary>
    internal abstract class ValueMath<T>
    {
        /// <summary>Unclamped interpolation (eases may overshoot).</summary>
        public abstract T Lerp(T a, T b, float t);

        public abstract float Distance(T a, T b);

        /// <summary>value moved on by times the change from a to b (incremental loops).</summary>
        public abstract T Increment(T value, T a, T b, int times);

        public virtual T Snap(T value)
        {
            return value;
        }
    }

    internal static class ValueMaths
    {
        public static readonly ValueMath<float> Float = new FloatMath();
        public static readonly ValueMath<int> Int = new IntMath();
        public static readonly ValueMath<Vector2> Vector2 = new Vector2Math();
        public static readonly ValueMath<Vector3> Vector3 = new Vector3Math();
        public static readonly ValueMath<Color> Color = new ColorMath();
        public static readonly ValueMath<Quaternion> Rotation = new RotationMath();

        sealed class FloatMath : ValueMath<float>
        {
            public override float Lerp(float a, float b, float t) { return a + (b - a) * t; }
            public override float Distance(float a, float b) { return Math.Abs(b - a); }
            public override float Increment(float value, float a, float b, int times) { return value + (b - a) * times; }
            public override float Snap(float value) { return (float) Math.Round(value); }
        }

        sealed class IntMath : ValueMath<int>
        {
            public override int Lerp(int a, int b, float t) { return (int) Math.Round(a + (b - a) * (double) t); }
            public override float Distance(int a, int b) { return Math.Abs(b - a); }
            public override int Increment(int value, int a, int b, int times) { return value + (b - a) * times; }
        }

        sealed class Vector2Math : ValueMath<Vector2>
        {
            public override Vector2 Lerp(Vector2 a, Vector2 b, float t) { return a + (b - a) * t; }
            public override float Distance(Vector2 a, Vector2 b) { return (b - a).magnitude; }
            public override Vector2 Increment(Vector2 value, Vector2 a, Vector2 b, int times) { return value + (b - a) * times; }
            public override Vector2 Snap(Vector2 v) { return new Vector2((float) Math.Round(v.x), (float) Math.Round(v.y)); }
        }

        sealed class Vector3Math : ValueMath<Vector3>
        {
            public override Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
            public override float Distance(Vector3 a, Vector3 b) { return (b - a).magnitude; }
            public override Vector3 Increment(Vector3 value, Vector3 a, Vector3 b, int times) { return value + (b - a) * times; }
            public override Vector3 Snap(Vector3 v) { return new Vector3((float) Math.Round(v.x), (float) Math.Round(v.y), (float) Math.Round(v.z)); }
        }

        sealed class ColorMath : ValueMath<Color>
        {
            public override Color Lerp(Color a, Color b, float t) { return a + (b - a) * t; }
            public override float Distance(Color a, Color b)
            {
                Color d = b - a;
                return (float) Math.Sqrt(d.r * d.r + d.g * d.g + d.b * d.b + d.a * d.a);
            }
            public override Color Increment(Color value, Color a, Color b, int times) { return value + (b - a) * times; }
        }

        sealed class RotationMath : ValueMath<Quaternion>
        {
            public override Quaternion Lerp(Quaternion a, Quaternion b, float t) { return Quaternion.SlerpUnclamped(a, b, t); }
            public override float Distance(Quaternion a, Quaternion b) { return Quaternion.Angle(a, b); }

            public override Quaternion Increment(Quaternion value, Quaternion a, Quaternion b, int times)
            {
                Quaternion step = Quaternion.Inverse(a) * b;
                for (int i = 0; i < times; i++)
                    value = value * step;
                return value;
            }
        }
    }

    /// <summary>Moves a value read by a getter to an end value, writing it through a setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly ValueMath<T> math;
        T startValue;
        T endValue;
        bool startFixed;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, ValueMath<T> math)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.math = math;
        }

        /// <summary>When set, the end value is worked out from the start value when the tween starts.</summary>
        internal Func<T, T> EndAtStartup { get; set; }

        internal bool Snapping { get; set; }

        internal override void Startup()
        {
            if (!startFixed)
                startValue = getter();
            if (EndAtStartup != null)
                endValue = EndAtStartup(startValue);
        }

        internal override float SpeedDistance()
        {
            return math.Distance(startValue, endValue);
        }

        internal override void Apply(float loopPosition, int loopIndex, bool backwards)
        {
            T value = math.Lerp(startValue, endValue, Eased(loopPosition, backwards));
            if (loopType == LoopType.Incremental && loopIndex > 0)
                value = math.Increment(value, startValue, endValue, loopIndex);
            if (Snapping)
                value = math.Snap(value);
            setter(value);
        }

        /// <summary>
        /// Unlike the library, which also rewinds the tween to its start, this only stores the new
        /// start value. A tween that has already started keeps its position and loop count and goes
        /// on from the new start on its next frame.
        /// </summary>
        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f)
        {
            startValue = newStartValue is T typed ? typed : (T) Convert.ChangeType(newStartValue, typeof(T));
            startFixed = true;
            if (newDuration > 0f)
                duration = newDuration;
            return this;
        }
    }

    /// <summary>A tweener whose start, length and steps are given as functions (paths, shakes, blendable tweens, look-at).</summary>
    internal sealed class StepTweener : Tweener
    {
        internal StepTweener(float duration)
        {
            this.duration = duration;
        }

        internal Action OnStartup { get; set; }

        internal Func<float> Distance { get; set; }

        /// <summary>Called with the eased progress (0..1) and the loop index.</summary>
        internal Action<float, int> Step { get; set; }

        internal override void Startup()
        {
            OnStartup?.Invoke();
        }

        internal override float SpeedDistance()
        {
            return Distance != null ? Distance() : 0f;
        }

        internal override void Apply(float loopPosition, int loopIndex, bool backwards)
        {
            Step(Eased(loopPosition, backwards), loopIndex);
        }

        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f)
        {
            if (newDuration > 0f)
                duration = newDuration;
            return this;
        }
    }

    /// <summary>
    /// Unlike the library's Sequence, which also nests tweens and intervals and counts their
    /// lengths in its duration, this one holds only timed callbacks. Its duration is the latest
    /// callback time, and it is 0 when there are none.
    /// </summary>
    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();
        float lastPosition = -1f;
        int lastLoop;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal void AddCallback(float atPosition, TweenCallback callback)
        {
            callbacks.Add(new KeyValuePair<float, TweenCallback>(atPosition, callback));
            if (atPosition > duration)
                duration = atPosition;
        }

        internal override void Startup()
        {
        }

        /// <summary>
        /// Unlike the library, which eases a sequence's timeline as a whole, this uses the raw loop
        /// position, so a SetEase on a sequence changes nothing here.
        /// </summary>
        internal override void Apply(float loopPosition, int loopIndex, bool backwards)
        {
            if (loopIndex != lastLoop)
            {
                lastLoop = loopIndex;
                lastPosition = -1f;
            }
            foreach (KeyValuePair<float, TweenCallback> entry in callbacks.OrderBy(c => c.Key).ToArray())
            {
                if (!active)
                    return;
                if (entry.Key > lastPosition && entry.Key <= loopPosition)
                    Fire(entry.Value);
            }
            lastPosition = loopPosition;
        }
    }
}
