using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.PathFinding;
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

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Attack on every target of a cone: the attacker plays one attack aimed at the cone, then
    /// each target takes its own projectile and hit in turn, a short wait apart; a few empty
    /// nodes of the cone are struck as well.
    /// </summary>
    public class TaskSkillAttackConeAreaTargetMultiProjectilesExecute : TaskINodeSkillableSkillExecute, ITaskNodeSkillableSkillAttack
    {
        protected readonly List<TargetDestroyableInfo> targets = new List<TargetDestroyableInfo>();

        protected TaskConfig.TASK_ATTACK_TYPE attackType = TaskConfig.TASK_ATTACK_TYPE.NONE;

        /// <summary>
        /// Cone search the targets come from; its nodes give the empty nodes to strike.
        /// </summary>
        protected TargetDestroyableSearch search;

        public TaskSkillAttackConeAreaTargetMultiProjectilesExecute()
        {
        }

        public TaskSkillAttackConeAreaTargetMultiProjectilesExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public void SetSearch(TargetDestroyableSearch search)
        {
            this.search = search;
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
        /// The attack can run while one of its targets stands.
        /// </summary>
        public bool CanExecute()
        {
            if (item == null || skill == null)
            {
                return false;
            }

            return GetLivingTargets().Count > 0;
        }

        /// <summary>
        /// Wait between two projectiles, in seconds.
        /// </summary>
        protected virtual float WaitBetweenProjectiles()
        {
            return 0.15f;
        }

        /// <summary>
        /// Most projectiles sent to empty nodes of the cone; 0 sends none.
        /// </summary>
        protected virtual int GetMaxProjectilesOnEmptyNodes()
        {
            return 2;
        }

        public override IEnumerator Execute()
        {
            if (!CanExecute())
            {
                yield break;
            }

            List<TargetDestroyableInfo> livingTargets = GetLivingTargets();

            yield return base.Execute();

            // The attacker faces the middle of its targets.
            Vector3 aim = Vector3.zero;
            foreach (TargetDestroyableInfo target in livingTargets)
            {
                aim += target.GetTarget().GetCenterPosition();
            }
            aim /= livingTargets.Count;

            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, (item.GetCenterPosition() + aim) * 0.5f));
            AppendStep(new StepINodeLookAt(item, aim, 360f, Ease.InSine));

            bool isRange = skill.Get<SkillBehaviourType>() != null && skill.Get<SkillBehaviourType>().Is(SkillBehaviourType.TYPE.ATTACK_RANGE);
            AppendStep(new StepINodeAnimateStateFactory(item, isRange ? NodeConfig.TRIGGER.Attack_Range : NodeConfig.TRIGGER.Attack_Melee));
            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit));

            bool first = true;
            foreach (TargetDestroyableInfo target in livingTargets)
            {
                if (SearchAllConstraints.Dead(target.GetTarget()))
                {
                    continue;
                }

                if (!first && WaitBetweenProjectiles() > 0f)
                {
                    AppendStep(new StepWait(WaitBetweenProjectiles()));
                }
                first = false;

                IHitInfo hitInfo = GetHitInfo(target);
                if (hitInfo.HasHit())
                {
                    AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().impactLvl1, target.GetTargetPoint()));
                }

                AppendStep(new StepNodeTriggerEvent(target.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit));
                AppendStep(new StepNodeTriggerEvent(target.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit_End));
                yield return Execute(new TaskINodeSkillableHitFactory(item, item, hitInfo, skill, NodeConfig.EVENT.Attack_Hit, null, NodeConfig.EVENT.Attack_Hit_End));
            }

            foreach (GridNode gridNode in GetEmptyNodes(GetMaxProjectilesOnEmptyNodes()))
            {
                if (WaitBetweenProjectiles() > 0f)
                {
                    AppendStep(new StepWait(WaitBetweenProjectiles()));
                }

                AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().impactLvl1, gridNode.Position));
            }

            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit_End));
            if (isRange)
            {
                AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Attack_Range_End, true));
            }

            yield return EndAttack();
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

        /// <summary>
        /// Up to max nodes of the cone, picked at random, that neither a target nor the attacker
        /// stands on.
        /// </summary>
        protected List<GridNode> GetEmptyNodes(int max)
        {
            List<GridNode> result = new List<GridNode>();
            if (search == null || max <= 0)
            {
                return result;
            }

            HashSet<GridNode> occupied = new HashSet<GridNode>();
            foreach (TargetDestroyableInfo target in targets)
            {
                if (target.GetTarget() == null)
                {
                    continue;
                }

                foreach (GridNode gridNode in target.GetTarget().GetGridNodes())
                {
                    occupied.Add(gridNode);
                }
            }

            foreach (GridNode gridNode in item.GetGridNodes())
            {
                occupied.Add(gridNode);
            }

            List<GridNode> candidates = new List<GridNode>();
            foreach (GridNode gridNode in search.GetNodes())
            {
                if (gridNode != null && !occupied.Contains(gridNode))
                {
                    candidates.Add(gridNode);
                }
            }

            while (result.Count < max && candidates.Count > 0)
            {
                int index = Random.Range(0, candidates.Count);
                result.Add(candidates[index]);
                candidates.RemoveAt(index);
            }

            return result;
        }
    }
}
