// Stand-in for the tween engine's control calls (DG.Tweening.TweenExtensions): Play, Kill and WaitForCompletion.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>Tweens play on their own once created, so this only hands the tween back.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null)
                t.Kill(complete);
        }

        /// <summary>A yield instruction for coroutines that waits until the tween completes or is killed.</summary>
        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenCompletionWait(t);
        }

        sealed class TweenCompletionWait : CustomYieldInstruction
        {
            readonly Tween tween;

            public TweenCompletionWait(Tween tween)
            {
                this.tween = tween;
            }

            public override bool keepWaiting
            {
                get { return tween != null && tween.active && !tween.isComplete; }
            }
        }
    }
}
