/*
 * Rotates a node's pivot to given Euler angles, either instantly or through a speed-based DOTween
 * rotation whose completion sets the flag that Update returns. A null pivot completes the step
 * without rotating.
 */
using UnityEngine;
using Mechanicus.Config;
using Mechanicus.Dungeon.Entities;
using ZenveVik.PathFinding;
using DG.Tweening;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepINodeRotate : StepItem<INode>
    {
        Vector3 eulerAngles;
        float degreesPerSeconds = -1;
        Ease easing;
        RotateMode rotateMode;

        bool isCompleted;

        /// <summary>
        /// The speed defaults to 1 degree per second, so leaving it out gives a slow tween rather
        /// than a snap. Pass 0 or less to snap.
        /// </summary>
        public StepINodeRotate(INode node, Vector3 eulerAngles, float degreesPerSeconds = 1, Ease easing = Ease.InSine, RotateMode rotateMode = RotateMode.Fast) : base(node)
        {
            this.eulerAngles = eulerAngles;
            this.degreesPerSeconds = degreesPerSeconds;
            this.easing = easing;
            this.rotateMode = rotateMode;
        }

        public override void Start()
        {
            if(item.GetPivot() == null)
            {
                isCompleted = true;
                return;
            }

            if (degreesPerSeconds <= 0)
            {
                // With a speed of zero or less, the pivot takes the Euler angles at once.
                item.GetPivot().eulerAngles = eulerAngles;
                isCompleted = true;
                return;
            }

            // Any tween carrying this node's look-at id is killed first, so a pending
            // StepINodeLookAt rotation does not run against this one.
            string id = item.Get().GetHashCode() + "-" + TweenConfig.ID.TWEEN_LOOK_AT;
            DOTween.Kill(id);
            item.GetPivot().DORotate(eulerAngles, degreesPerSeconds, rotateMode)
            .SetSpeedBased()
            .SetEase(easing)
            .OnComplete(() =>
            {
                isCompleted = true;
            });
        }

        public override bool Update(float deltaTime)
        {
            return isCompleted;
        }

        public override void End()
        {
        }
    }
}
