// Stand-in for the tween engine's Tween and Tweener (DG.Tweening): timing, delay, loops, speed base, easing and callbacks,
// advanced once a frame by DOTween's updater.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Unlike the library's tweens, these have no pause, rewind, goto, restart, time scale or
    /// choice of update loop, and nothing can hold a created tween back from playing: it moves on
    /// each frame from creation until it completes or is killed.
    /// </summary>
    public abstract class Tween
    {
        internal object id;
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = DOTween.defaultEaseType;
        internal bool isSpeedBased;
        internal bool autoKill = true;

        internal TweenCallback onStart;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;

        internal bool active = true;
        internal bool started;
        internal bool isComplete;
        internal readonly int createdFrame;

        bool delayDone;
        float delayElapsed;
        float position;
        int completedLoops;

        internal Tween()
        {
            createdFrame = Time.frameCount;
        }

        /// <summary>Reads the start values (first run after the delay).</summary>
        internal abstract void Startup();

        /// <summary>The length the speed of a speed-based tween is measured against (units, degrees...).</summary>
        internal virtual float SpeedDistance()
        {
            return 0f;
        }

        /// <summary>Shows the state at the given position inside loop number loopIndex.</summary>
        internal abstract void Apply(float loopPosition, int loopIndex, bool backwards);

        internal bool TargetGone()
        {
            return target is UnityEngine.Object o && o == null;
        }

        void DoStartup()
        {
            started = true;
            delayDone = true;
            Startup();
            if (isSpeedBased)
                duration = duration > 0f ? SpeedDistance() / duration : 0f;
            Fire(onStart);
        }

        /// <summary>Moves the tween on by dt seconds.</summary>
        internal void Advance(float dt)
        {
            if (!active || isComplete)
                return;
            if (TargetGone())
            {
                Kill(false);
                return;
            }
            if (!delayDone)
            {
                delayElapsed += dt;
                if (delayElapsed < delay)
                    return;
                dt = delayElapsed - delay;
                delayDone = true;
            }
            if (!started)
            {
                DoStartup();
                if (!active)
                    return;
            }
            position += dt;
            bool finished = false;
            if (duration <= 0f)
            {
                finished = true;
                position = 0f;
            }
            else
            {
                while (position >= duration)
                {
                    if (loops >= 0 && completedLoops + 1 >= Math.Max(loops, 1))
                    {
                        finished = true;
                        position = duration;
                        break;
                    }
                    if (!SafeApply(duration, completedLoops))
                        return;
                    completedLoops++;
                    position -= duration;
                }
            }
            int loopIndex = finished ? LastLoopIndex() : completedLoops;
            if (!SafeApply(finished ? duration : position, loopIndex))
                return;
            Fire(onUpdate);
            if (finished && active)
                Finish();
        }

        int LastLoopIndex()
        {
            return loops > 0 ? loops - 1 : completedLoops;
        }

        bool SafeApply(float at, int loopIndex)
        {
            try
            {
                Apply(at, loopIndex, loopType == LoopType.Yoyo && loopIndex % 2 == 1);
                return true;
            }
            catch (Exception e)
            {
                // Like the engine's safe mode: a tween whose setter fails (its object is gone) is killed.
                Debug.LogWarning("DOTween: a tween was killed because its setter failed: " + e.Message);
                Kill(false);
                return false;
            }
        }

        void Finish()
        {
            isComplete = true;
            Fire(onComplete);
            if (autoKill && active)
                Kill(false);
        }

        /// <summary>Jumps to the end, calling the callbacks as a normal end would.</summary>
        internal void Complete()
        {
            if (!active || isComplete)
                return;
            if (!started)
            {
                DoStartup();
                if (!active)
                    return;
            }
            position = duration;
            if (!SafeApply(duration, LastLoopIndex()))
                return;
            Fire(onUpdate);
            if (active)
                Finish();
        }

        internal void Kill(bool complete)
        {
            if (!active)
                return;
            if (complete)
            {
                Complete();
                if (!active)
                    return;
            }
            active = false;
            Fire(onKill);
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }

        /// <summary>Makes the tween start from the given value instead of reading it; a newDuration above 0 replaces the duration.</summary>
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1f);

        internal float Eased(float loopPosition, bool backwards)
        {
            float f = duration > 0f ? loopPosition / duration : 1f;
            if (backwards)
                f = 1f - f;
            return EaseCurves.Evaluate(easeType, Mathf.Clamp01(f));
        }
    }
}
