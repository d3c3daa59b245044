/*
 * Turns a node's pivot to face a world point, either at once or through a speed-based DOTween
 * rotation. Update reports completion once the flag is set, which happens on the instant path,
 * when the tween completes or when it is killed.
 */
using ZenveVik.Engine3D;
using UnityEngine;
using Mechanicus.Config;
using Mechanicus.Dungeon.Entities;
using ZenveVik.PathFinding;
using DG.Tweening;
namespace Mechanicus.Dungeon.Timelines
{
    public class StepINodeLookAt : StepItem<INode>
    {
        Vector3 lookAt;
        float degreesPerSeconds = -1;
        Ease easing;

        bool isCompleted;
        bool isTarget;
        


        public StepINodeLookAt(INode node, Vector3 lookAt, float degreesPerSeconds = 0, Ease easing = Ease.InSine) : base(node)
        {
            this.lookAt = lookAt;
            this.degreesPerSeconds = degreesPerSeconds;
            this.easing = easing;
        }

        public StepINodeLookAt SetIsTarget()
        {
            this.isTarget = true;
            return this;
        }

        public override void Start()
        {
            // A NecronTurret marked as the target through SetIsTarget does not turn at all.
            if(item is NodeNecronTurret && isTarget)
            {
                isCompleted = true;
                return;
            }

            if(item.GetPivot() == null)
            {
                isCompleted = true;
                return;
            }
            // The point's height is replaced by the node's own height, so the turn is measured at
            // the node's level instead of tilting toward a raised or lowered point.
            lookAt.y = item.Get().transform.position.y;

            if (degreesPerSeconds <= 0)
            {
                item.GetPivot().LookAt(lookAt);
                isCompleted = true;
                return;
            }

            // The id joins the node's hash code with the look-at tween id. Killing it first stops
            // an earlier look-at or rotate tween on the same node before this one begins.
            string id = item.Get().GetHashCode() + "-" + TweenConfig.ID.TWEEN_LOOK_AT;
            DOTween.Kill(id);
            item.GetPivot()
            .DOLookAt(lookAt, degreesPerSeconds, AxisConstraint.None)
            .SetSpeedBased()
            .SetEase(easing)
            .SetId(id)
            .OnComplete(() =>
            {
                isCompleted = true;
            })
            .OnKill(() =>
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
