using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Presentation of one attack of a unit's weapon. The weapon data holds an instance made with
    /// no attacker; its steps play BeginAttack, Attack and EndAttack in that order. The attack
    /// changes no game state: damage is applied by the hit tasks.
    /// </summary>
    public abstract class ActionINodeAttack : ActionItem<INodeSkillable>
    {
        private TargetDestroyableInfo targetDestroyableInfo;
        private Vector3? destination;
        private IHitInfo hitInfo;

        protected ActionINodeAttack() : base(default(INodeSkillable))
        {
        }

        public abstract void BeginAttack();

        public abstract void Attack(TargetDestroyableInfo targetDestroyableInfo, Vector3? destination, IHitInfo hitInfo);

        public abstract void EndAttack();

        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            BeginAttack();
            Attack(targetDestroyableInfo, destination, hitInfo);
            EndAttack();
        }

        /// <summary>
        /// One ranged shot: the attack animation starts, the projectile leaves the named point when
        /// the animation raises vfxEvent and flies to the target (or to destination), where it
        /// raises the hit events on the target; after the pause the closing animation is played.
        /// With instantEnd the closing animation does not wait for its end.
        /// </summary>
        protected void SingleShotWithPause<T>(float pause, bool instantEnd, TargetDestroyableInfo targetDestroyableInfo, Vector3? destination,
            NodeConfig.TRIGGER attackTrigger, NodeConfig.EVENT vfxEvent, T vfx, NodeConfig.EVENT hitEvent, NodeConfig.EVENT hitEndEvent,
            string pointName, NodeConfig.TRIGGER endTrigger) where T : VFX
        {
            INodeDestroyable target = targetDestroyableInfo.GetTarget();

            AppendStep(new StepINodeAnimateStateFactory(item, attackTrigger));
            AppendStep(new StepWaitForNodeEvent(item.Get(), vfxEvent));

            Transform point = item.GetPoint(pointName);
            Vector3 start = point != null ? point.position : item.GetCenterPosition();
            Vector3 end = destination ?? targetDestroyableInfo.GetTargetPoint();

            AppendStep(new StepVFXProjectileContainerPlay<T>(vfx, item, target, hitEvent.ToString(), hitEndEvent.ToString())
                .SetPosition(start, end));
            AppendStep(new StepWait(pause));
            AppendStep(new StepINodeAnimateStateFactory(item, endTrigger, instantEnd));
        }
    }
}
