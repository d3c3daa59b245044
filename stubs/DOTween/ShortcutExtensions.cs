// Stand-in for the tween engine's shortcut tweens on Transform and RectTransform (DG.Tweening.ShortcutExtensions): move,
// rotate, scale, path, look-at, shake, blendable rotation, anchored position and size; DOKill by target.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        static int shakeCount;

        internal static Tweener Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, ValueMath<T> math, bool snapping = false)
        {
            ValueTweener<T> tween = new ValueTweener<T>(getter, setter, endValue, duration, math);
            tween.target = target;
            tween.Snapping = snapping;
            return DOTween.Add(tween);
        }

        internal static Tweener MakeSteps(object target, float duration, Action startup, Func<float> distance, Action<float, int> step)
        {
            StepTweener tween = new StepTweener(duration);
            tween.target = target;
            tween.OnStartup = startup;
            tween.Distance = distance;
            tween.Step = step;
            return DOTween.Add(tween);
        }

        /// <summary>Kills the tweens whose target is this component (completing them first when complete is set); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        // ---- Transform: position

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.position, x => target.position = x, endValue, duration, ValueMaths.Vector3, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.position.y, y => target.position = WithY(target.position, y), endValue, duration, ValueMaths.Float, snapping);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.position.z, z => target.position = WithZ(target.position, z), endValue, duration, ValueMaths.Float, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, ValueMaths.Vector3, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.localPosition.x, x => target.localPosition = WithX(target.localPosition, x), endValue, duration, ValueMaths.Float, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.localPosition.y, y => target.localPosition = WithY(target.localPosition, y), endValue, duration, ValueMaths.Float, snapping);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.localPosition.z, z => target.localPosition = WithZ(target.localPosition, z), endValue, duration, ValueMaths.Float, snapping);
        }

        // ---- Transform: rotation

        /// <summary>Turns the world rotation to the given Euler angles by the shortest way.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make(target, () => target.rotation, x => target.rotation = x, Quaternion.Euler(endValue), duration, ValueMaths.Rotation);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make(target, () => target.localRotation, x => target.localRotation = x, Quaternion.Euler(endValue), duration, ValueMaths.Rotation);
        }

        /// <summary>Turns the transform to face the given world point (read when the tween starts).</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None)
        {
            // axisConstraint is ignored and world up is always used; DOTween's DOLookAt also takes
            // an optional up vector as a further parameter.
            ValueTweener<Quaternion> tween = new ValueTweener<Quaternion>(() => target.rotation, x => target.rotation = x, Quaternion.identity, duration, ValueMaths.Rotation);
            tween.target = target;
            tween.EndAtStartup = start =>
            {
                Vector3 direction = towards - target.position;
                return direction.sqrMagnitude < 1e-10f ? start : Quaternion.LookRotation(direction, Vector3.up);
            };
            return DOTween.Add(tween);
        }

        /// <summary>Adds the given Euler turn to the rotation step by step, so it adds up with other rotation tweens.</summary>
        public static Tweener DOBlendableRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            float done = 0f;
            return MakeSteps(target, duration, null, () => byValue.magnitude, (eased, loop) =>
            {
                target.rotation = Quaternion.Euler(byValue * (eased - done)) * target.rotation;
                done = eased;
            });
        }

        /// <summary>Shakes the local rotation around its start, strength in degrees fading out, back at the start at the end.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            // DOTween gives strength, vibrato and randomness defaults (90, 10 and 90) and adds a
            // fadeOut flag; here all three must be passed, and the shake always fades out.
            Quaternion origin = Quaternion.identity;
            Vector3[] offsets = null;
            Tweener tween = MakeSteps(target, duration, () =>
            {
                origin = target.localRotation;
                offsets = ShakeOffsets(duration, strength, vibrato, randomness);
            }, null, (eased, loop) =>
            {
                float f = Mathf.Clamp01(eased) * (offsets.Length - 1);
                int i = Math.Min((int) f, offsets.Length - 2);
                Vector3 offset = Vector3.LerpUnclamped(offsets[i], offsets[i + 1], f - i);
                target.localRotation = origin * Quaternion.Euler(offset);
            });
            tween.easeType = Ease.Linear;
            return tween;
        }

        static Vector3[] ShakeOffsets(float duration, float strength, int vibrato, float randomness)
        {
            // Seeding with a running count makes the n-th shake of a run, given the same
            // arguments, come out the same every run; DOTween draws shake directions from Unity's
            // random generator instead.
            System.Random random = new System.Random(++shakeCount);
            int count = Math.Max(2, (int) Math.Round(vibrato * duration));
            Vector3[] offsets = new Vector3[count + 1];
            Vector3 direction = Vector3.right;
            for (int i = 0; i < count; i++)
            {
                // Each shake swings back across the start, turned by up to `randomness` degrees.
                float turn = (float) (random.NextDouble() * 2.0 - 1.0) * randomness;
                Vector3 axis = new Vector3((float) random.NextDouble() - 0.5f, (float) random.NextDouble() - 0.5f, (float) random.NextDouble() - 0.5f);
                if (axis.sqrMagnitude < 1e-6f)
                    axis = Vector3.up;
                direction = (Quaternion.AngleAxis(turn, axis.normalized) * -direction).normalized;
                offsets[i] = direction * (strength * (1f - (float) i / count));
            }
            offsets[0] = Vector3.zero;
            offsets[count] = Vector3.zero;
            return offsets;
        }

        // ---- Transform: scale

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.localScale, x => target.localScale = x, endValue, duration, ValueMaths.Vector3);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localScale.x, x => target.localScale = WithX(target.localScale, x), endValue, duration, ValueMaths.Float);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localScale.y, y => target.localScale = WithY(target.localScale, y), endValue, duration, ValueMaths.Float);
        }

        // ---- Transform: path

        /// <summary>Moves the world position from where it is through the waypoints, at an even speed along the path
        /// (straight lines for Linear, a Catmull-Rom curve sampled `resolution` times a segment for CatmullRom).</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            List<Vector3> points = new List<Vector3>();
            List<float> lengths = new List<float>();
            return MakeSteps(target, duration, () =>
            {
                List<Vector3> waypoints = new List<Vector3> { target.position };
                waypoints.AddRange(path ?? new Vector3[0]);
                points.Clear();
                points.AddRange(pathType == PathType.CatmullRom ? CatmullRom(waypoints, Math.Max(1, resolution)) : waypoints);
                lengths.Clear();
                float sum = 0f;
                lengths.Add(0f);
                for (int i = 1; i < points.Count; i++)
                {
                    sum += Vector3.Distance(points[i - 1], points[i]);
                    lengths.Add(sum);
                }
            }, () => lengths.Count > 0 ? lengths[lengths.Count - 1] : 0f, (eased, loop) =>
            {
                target.position = PointAt(points, lengths, eased);
            });
        }

        static Vector3 PointAt(List<Vector3> points, List<float> lengths, float fraction)
        {
            if (points.Count == 1)
                return points[0];
            float total = lengths[lengths.Count - 1];
            if (total <= 0f)
                return points[points.Count - 1];
            float at = Mathf.Clamp01(fraction) * total;
            for (int i = 1; i < points.Count; i++)
                if (at <= lengths[i] || i == points.Count - 1)
                {
                    float segment = lengths[i] - lengths[i - 1];
                    float t = segment > 0f ? (at - lengths[i - 1]) / segment : 1f;
                    return Vector3.Lerp(points[i - 1], points[i], t);
                }
            return points[points.Count - 1];
        }

        static List<Vector3> CatmullRom(List<Vector3> waypoints, int resolution)
        {
            List<Vector3> result = new List<Vector3>();
            if (waypoints.Count < 2)
            {
                result.AddRange(waypoints);
                return result;
            }
            result.Add(waypoints[0]);
            for (int i = 0; i < waypoints.Count - 1; i++)
            {
                Vector3 p0 = waypoints[Math.Max(i - 1, 0)];
                Vector3 p1 = waypoints[i];
                Vector3 p2 = waypoints[i + 1];
                Vector3 p3 = waypoints[Math.Min(i + 2, waypoints.Count - 1)];
                for (int s = 1; s <= resolution; s++)
                {
                    float t = (float) s / resolution;
                    float t2 = t * t;
                    float t3 = t2 * t;
                    result.Add(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3));
                }
            }
            return result;
        }

        // ---- RectTransform

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration, ValueMaths.Vector2, snapping);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, ValueMaths.Float, snapping);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration, ValueMaths.Float, snapping);
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.anchoredPosition3D, x => target.anchoredPosition3D = x, endValue, duration, ValueMaths.Vector3, snapping);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.sizeDelta, x => target.sizeDelta = x, endValue, duration, ValueMaths.Vector2, snapping);
        }

        static Vector3 WithX(Vector3 v, float x)
        {
            return new Vector3(x, v.y, v.z);
        }

        static Vector3 WithY(Vector3 v, float y)
        {
            return new Vector3(v.x, y, v.z);
        }

        static Vector3 WithZ(Vector3 v, float z)
        {
            return new Vector3(v.x, v.y, z);
        }
    }
}
