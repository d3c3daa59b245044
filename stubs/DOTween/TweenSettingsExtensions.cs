// Stand-in for the tween engine's chained settings (DG.Tweening.TweenSettingsExtensions): ease, loops, delay, speed base,
// id, callbacks and sequence callbacks.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active)
                t.easeType = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return SetLoops(t, loops, LoopType.Restart);
        }

        /// <summary>Loops -1 repeats for ever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && t.active && !t.started)
            {
                t.loops = loops < -1 ? -1 : (loops == 0 ? 1 : loops);
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.active && !t.started)
                t.delay = delay;
            return t;
        }

        /// <summary>The duration given at creation becomes a speed (units or degrees a second).</summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            if (t != null && t.active && !t.started)
                t.isSpeedBased = isSpeedBased;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            if (t != null && t.active)
                t.id = id;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active)
                t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active)
                t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active)
                t.onComplete = action;
            return t;
        }

        /// <summary>Called when the tween is killed, by a kill call or automatically once complete.</summary>
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active)
                t.onKill = action;
            return t;
        }

        /// <summary>
        /// Only callbacks can be added here. The library's Append, Join, Insert and interval calls
        /// for putting tweens into a sequence have no counterpart in these extensions.
        /// </summary>
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s != null && s.active && !s.started)
                s.AddCallback(atPosition, callback);
            return s;
        }
    }
}
