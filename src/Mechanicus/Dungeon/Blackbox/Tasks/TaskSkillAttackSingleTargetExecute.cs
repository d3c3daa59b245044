using System;
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using DG.Tweening;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Execute phase of an attack on one target: after the skill is spent, the attacker faces the
    /// target and plays its attack, the hit events are passed on to the target, the hit lands
    /// (pushing the target back when the skill has a push back), the other targets of the attack
    /// are struck, then the attack is closed and the attack triggers of the attacker's buffs run.
    /// </summary>
    public class TaskSkillAttackSingleTargetExecute : TaskINodeSkillableSkillExecute, ITaskNodeSkillableSkillAttack
    {
        /// <summary>
        /// The first target is the main one; the others (the units of a blast's circle) are struck
        /// by the same attack.
        /// </summary>
        protected readonly List<TargetDestroyableInfo> targets = new List<TargetDestroyableInfo>();

        protected TaskConfig.TASK_ATTACK_TYPE attackType = TaskConfig.TASK_ATTACK_TYPE.NONE;

        public TaskSkillAttackSingleTargetExecute()
        {
        }

        public TaskSkillAttackSingleTargetExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public void AddTargetInfo(TargetDestroyableInfo targetDestroyableInfo)
        {
            if (targetDestroyableInfo == null || targets.Contains(targetDestroyableInfo))
            {
                return;
            }

            targets.Add(targetDestroyableInfo);
        }

        public void SetAttackType(TaskConfig.TASK_ATTACK_TYPE value)
        {
            attackType = value;
        }

        public TaskConfig.TASK_ATTACK_TYPE GetAttackType()
        {
            return attackType;
        }

        /// <summary>
        /// The attack can run while its main target stands.
        /// </summary>
        public bool CanExecute()
        {
            if (item == null || skill == null)
            {
                return false;
            }

            TargetDestroyableInfo target = GetDefaultTargetInfo();
            return target != null && target.GetTarget() != null && !SearchAllConstraints.Dead(target.GetTarget());
        }

        /// <summary>
        /// The main target, or null when none was added.
        /// </summary>
        protected TargetDestroyableInfo GetDefaultTargetInfo()
        {
            return targets.Count > 0 ? targets[0] : null;
        }

        public override IEnumerator Execute()
        {
            if (!CanExecute())
            {
                yield break;
            }

            TargetDestroyableInfo target = GetDefaultTargetInfo();

            // Buffs and costs are handled by the base before anything is shown.
            yield return base.Execute();

            yield return BeginAttack(target);
            yield return Attack(target);
            yield return AttackOthers(target);
            yield return EndAttack();
        }

        /// <summary>
        /// Centres the camera between both units and turns them to face each other.
        /// </summary>
        protected virtual IEnumerator BeginAttack(TargetDestroyableInfo target)
        {
            INodeDestroyable nodeTarget = target.GetTarget();
            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, (item.GetCenterPosition() + nodeTarget.GetCenterPosition()) * 0.5f));
            if (item.Get() != nodeTarget.Get())
            {
                AppendStep(new StepINodeLookAt(item, nodeTarget.GetCenterPosition(), 360f, Ease.InSine));
                AppendStep(new StepINodeLookAt(nodeTarget, item.GetCenterPosition(), 360f, Ease.InSine).SetIsTarget());
            }

            yield break;
        }

        /// <summary>
        /// The attacker's animation raises Attack_Hit and Attack_Hit_End; both are passed on to
        /// the target, whose hurt sequence waits for them.
        /// </summary>
        protected virtual IEnumerator Attack(TargetDestroyableInfo target)
        {
            IHitInfo hitInfo = GetHitInfo(target);
            INodeDestroyable nodeTarget = target.GetTarget();

            AppendStep(new StepINodeAnimateStateFactory(item, GetAttackTrigger()));
            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit));
            if (hitInfo.HasHit())
            {
                AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().impactLvl1, target.GetTargetPoint()));
            }

            AppendStep(new StepNodeTriggerEvent(nodeTarget.Get(), NodeConfig.EVENT.Attack_Hit));
            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit_End));
            AppendStep(new StepNodeTriggerEvent(nodeTarget.Get(), NodeConfig.EVENT.Attack_Hit_End));

            yield return Hit(target, hitInfo);

            if (IsRangeAttack())
            {
                AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Attack_Range_End, true));
            }
        }

        /// <summary>
        /// Each other living target gets the hit events and its own hit.
        /// </summary>
        protected virtual IEnumerator AttackOthers(TargetDestroyableInfo target)
        {
            foreach (TargetDestroyableInfo other in targets)
            {
                if (other == target || other.GetTarget() == null || SearchAllConstraints.Dead(other.GetTarget()))
                {
                    continue;
                }

                AppendStep(new StepNodeTriggerEvent(other.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit));
                AppendStep(new StepNodeTriggerEvent(other.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit_End));
                yield return Hit(other, GetHitInfo(other));
            }
        }

        /// <summary>
        /// Lands one hit; a skill with a push back pushes the target instead of a plain hit.
        /// </summary>
        protected IEnumerator Hit(TargetDestroyableInfo target, IHitInfo hitInfo)
        {
            float pushBackValue = GetPushBackValue();
            if (pushBackValue > 0f)
            {
                yield return Execute(new TaskINodePushBackFactory(target.GetTarget(), item, hitInfo, pushBackValue, NodeConfig.EVENT.Attack_Hit, GetHitCallback(), skill));
                yield break;
            }

            yield return Execute(new TaskINodeSkillableHitFactory(item, item, hitInfo, skill, NodeConfig.EVENT.Attack_Hit, GetHitCallback(), NodeConfig.EVENT.Attack_Hit_End));
        }

        /// <summary>
        /// Closes the attack, then runs the attack triggers of the attacker's buffs.
        /// </summary>
        protected virtual IEnumerator EndAttack()
        {
            yield return Execute(new TaskINodeSkillableAttackEnded(item, skill));

            // A buff of an attacker killed by the attack (a counter, a trap) no longer triggers.
            INodeBuffable nodeBuffable = item as INodeBuffable;
            INodeDestroyable attacker = item as INodeDestroyable;
            if (nodeBuffable == null || (attacker != null && SearchAllConstraints.Dead(attacker)))
            {
                yield break;
            }

            foreach (IBuffTriggerAttack buffTrigger in new List<IBuffTriggerAttack>(nodeBuffable.GetBuffs().Gets<IBuffTriggerAttack>()))
            {
                ITaskBuff task = buffTrigger.GetTask();
                if (task == null)
                {
                    continue;
                }

                task.SetNodeBuffable(nodeBuffable);
                task.SetBuff(buffTrigger as Buff);
                yield return Execute(task);
            }
        }

        /// <summary>
        /// The damage of the hit comes from the target info, set up from the skill's targeting.
        /// </summary>
        protected virtual IHitInfo GetHitInfo(TargetDestroyableInfo target)
        {
            return new HitInfoFlatDamage(target);
        }

        /// <summary>
        /// Extra effects played on the hit target, on its step layer; none by default.
        /// </summary>
        protected virtual Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> GetHitCallback()
        {
            return null;
        }

        protected bool IsRangeAttack()
        {
            return skill.Get<SkillBehaviourType>() != null && skill.Get<SkillBehaviourType>().Is(SkillBehaviourType.TYPE.ATTACK_RANGE);
        }

        protected NodeConfig.TRIGGER GetAttackTrigger()
        {
            return IsRangeAttack() ? NodeConfig.TRIGGER.Attack_Range : NodeConfig.TRIGGER.Attack_Melee;
        }

        /// <summary>
        /// Number of grid nodes the skill pushes its target back; 0 when it has no push back.
        /// </summary>
        protected float GetPushBackValue()
        {
            AttributePushBack pushBack = skill.GetAttributes().Has<AttributePushBack>() as AttributePushBack;
            if (pushBack == null)
            {
                return 0f;
            }

            return (float)pushBack.GetValue();
        }

        protected override string AddToStringInfo()
        {
            return "targets: " + targets.Count + " type: " + attackType;
        }
    }
}
