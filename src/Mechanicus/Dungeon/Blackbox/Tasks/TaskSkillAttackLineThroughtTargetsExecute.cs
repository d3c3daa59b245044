using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Execute phase of a line attack that pierces every unit on its path: the attacker fires
    /// towards the destination (the end of the line, cut short by what blocks it), the shot
    /// crosses the whole line, and each target is hit in turn, the nearest first. Subclasses give
    /// the shot and the impacts their look.
    /// </summary>
    public class TaskSkillAttackLineThroughtTargetsExecute : TaskINodeSkillableSkillExecute, ITaskNodeSkillableSkillAttack
    {
        protected readonly List<TargetDestroyableInfo> targets = new List<TargetDestroyableInfo>();

        protected TaskConfig.TASK_ATTACK_TYPE attackType = TaskConfig.TASK_ATTACK_TYPE.NONE;

        protected Vector3 destination;

        protected bool hasDestination;

        public TaskSkillAttackLineThroughtTargetsExecute()
        {
        }

        public TaskSkillAttackLineThroughtTargetsExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        /// <summary>
        /// End of the line, where the shot stops.
        /// </summary>
        public void SetDestination(Vector3 destination)
        {
            this.destination = destination;
            hasDestination = true;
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
        /// The attack can run while one of the units on the line stands.
        /// </summary>
        public bool CanExecute()
        {
            if (item == null || skill == null)
            {
                return false;
            }

            return GetLivingTargets().Count > 0;
        }

        public override IEnumerator Execute()
        {
            if (!CanExecute())
            {
                yield break;
            }

            Vector3 start = GetStartPosition();
            // The nearest unit on the line is hit first.
            List<TargetDestroyableInfo> livingTargets = GetLivingTargets()
                .OrderBy(target => Vector3.Distance(start, target.GetTarget().GetCenterPosition()))
                .ToList();
            Vector3 end = hasDestination ? destination : livingTargets[livingTargets.Count - 1].GetTargetPoint();

            yield return base.Execute();

            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, (item.GetCenterPosition() + end) * 0.5f));
            AppendStep(new StepINodeLookAt(item, end, 360f, Ease.InSine));

            bool isRange = skill.Get<SkillBehaviourType>() != null && skill.Get<SkillBehaviourType>().Is(SkillBehaviourType.TYPE.ATTACK_RANGE);
            AppendStep(new StepINodeAnimateStateFactory(item, isRange ? NodeConfig.TRIGGER.Attack_Range : NodeConfig.TRIGGER.Attack_Melee));
            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit));

            Step shot = GetShotStep(start, end);
            if (shot != null)
            {
                AppendStep(shot);
            }

            foreach (TargetDestroyableInfo target in livingTargets)
            {
                if (SearchAllConstraints.Dead(target.GetTarget()))
                {
                    continue;
                }

                IHitInfo hitInfo = GetHitInfo(target);
                if (hitInfo.HasHit())
                {
                    Step impact = GetImpactStep(target.GetTargetPoint());
                    if (impact != null)
                    {
                        AppendStep(impact);
                    }
                }

                AppendStep(new StepNodeTriggerEvent(target.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit));
                AppendStep(new StepNodeTriggerEvent(target.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit_End));
                yield return Execute(new TaskINodeSkillableHitFactory(item, item, hitInfo, skill, NodeConfig.EVENT.Attack_Hit, null, NodeConfig.EVENT.Attack_Hit_End));
            }

            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit_End));
            if (isRange)
            {
                AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Attack_Range_End, true));
            }

            yield return EndAttack();
        }

        /// <summary>
        /// Where the shot leaves the attacker: its default search point, or its first one, or its
        /// centre.
        /// </summary>
        protected Vector3 GetStartPosition()
        {
            if (item.GetDefaultSearchPoint() != null)
            {
                return item.GetDefaultSearchPoint().position;
            }

            foreach (Transform point in item.GetSearchPoints())
            {
                return point.position;
            }

            return item.GetCenterPosition();
        }

        /// <summary>
        /// The shot crossing the line from start to end; none by default.
        /// </summary>
        protected virtual Step GetShotStep(Vector3 start, Vector3 end)
        {
            return null;
        }

        /// <summary>
        /// The impact where a unit on the line is hit.
        /// </summary>
        protected virtual Step GetImpactStep(Vector3 position)
        {
            return new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().impactLvl1, position);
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
        /// The damage of each hit comes from its target info, set up from the skill's targeting.
        /// </summary>
        protected virtual IHitInfo GetHitInfo(TargetDestroyableInfo target)
        {
            return new HitInfoFlatDamage(target);
        }

        protected List<TargetDestroyableInfo> GetLivingTargets()
        {
            List<TargetDestroyableInfo> result = new List<TargetDestroyableInfo>();
            foreach (TargetDestroyableInfo target in targets)
            {
                if (target.GetTarget() != null && !SearchAllConstraints.Dead(target.GetTarget()))
                {
                    result.Add(target);
                }
            }

            return result;
        }

        protected override string AddToStringInfo()
        {
            return "targets: " + targets.Count + " destination: " + destination + " type: " + attackType;
        }
    }
}
