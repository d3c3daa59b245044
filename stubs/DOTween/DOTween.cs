// Stand-in for the tween engine's entry point (DG.Tweening.DOTween): creates tweens, keeps the live ones and advances them
// once a frame (registered with the engine loop), kills them by target or id.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public static class DOTween
    {
        internal static Ease defaultEaseType = Ease.OutQuad;

        static readonly List<Tween> tweens = new List<Tween>();
        static bool registered;
        static int lastFrame;
        static bool safeMode = true;
        static int tweenersCapacity = 200;
        static int sequencesCapacity = 50;

        sealed class Settings : IDOTweenInit
        {
            public IDOTweenInit SetCapacity(int tweeners, int sequences)
            {
                tweenersCapacity = tweeners;
                sequencesCapacity = sequences;
                return this;
            }
        }

        /// <summary>
        /// The one parameter here is useSafeMode, so Init(true) turns on safe mode, while in
        /// DOTween the first parameter is recycleAllByDefault; the flag is stored, but nothing else
        /// in this class reads it.
        /// </summary>
        public static IDOTweenInit Init(bool? useSafeMode = null)
        {
            if (useSafeMode.HasValue)
                safeMode = useSafeMode.Value;
            EnsureRegistered();
            return new Settings();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(getter, setter, endValue, duration, ValueMaths.Float));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new ValueTweener<int>(getter, setter, endValue, duration, ValueMaths.Int));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new ValueTweener<Color>(getter, setter, endValue, duration, ValueMaths.Color));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        /// <summary>Kills every live tween whose id or target is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null)
                return 0;
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active && (ReferenceEquals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                {
                    t.Kill(complete);
                    count++;
                }
            return count;
        }

        public static int KillAll(bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active)
                {
                    t.Kill(complete);
                    count++;
                }
            tweens.Clear();
            return count;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureRegistered();
            ForgetOnClockReset();
            tweens.Add(tween);
            return tween;
        }

        static void EnsureRegistered()
        {
            if (registered)
                return;
            registered = true;
            lastFrame = Time.frameCount;
            EngineLoop.AddUpdater(Update);
        }

        /// <summary>When the engine loop has been reset (the frame count went back), tweens of the old run are dropped silently.</summary>
        static void ForgetOnClockReset()
        {
            if (Time.frameCount < lastFrame)
                tweens.Clear();
            lastFrame = Time.frameCount;
        }

        static void Update()
        {
            ForgetOnClockReset();
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
                if (t.active && t.createdFrame != Time.frameCount)
                    t.Advance(dt);
            tweens.RemoveAll(t => !t.active);
        }
    }

    public static class DOVirtual
    {
        /// <summary>Tweens a virtual float from one value to another, handing each step to onVirtualUpdate.</summary>
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float value = from;
            return DOTween.To(() => value, x =>
            {
                value = x;
                onVirtualUpdate(x);
            }, to, duration);
        }
    }
}
