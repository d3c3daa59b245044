using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// One hit landing on the target of a hit info: a missed hit only shows the dodge, a landed
    /// one plays the hurt sequence, applies the damage, runs the kill check and the hit triggers
    /// of the target's buffs. item is the attacker and killer the player node credited with a
    /// kill.
    /// </summary>
    public abstract class TaskINodeSkillableHit : TaskItem<INode>
    {
        protected INodePlayer killer;

        protected IHitInfo hitInfo;

        protected readonly ISkill skill;

        protected NodeConfig.EVENT eventNameHitStart;

        protected Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback;

        protected NodeConfig.EVENT eventNameHitEnd;

        protected bool disableDialog;

        /// <summary>
        /// Raised with the hit info of every hit that reaches a standing target, landed or dodged.
        /// </summary>
        public static event Action<IHitInfo> OnExecute;

        protected TaskINodeSkillableHit(INode node, INodePlayer killer, IHitInfo hitInfo, ISkill skill, NodeConfig.EVENT eventNameHitStart, Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback, NodeConfig.EVENT eventNameHitEnd)
            : base(node)
        {
            this.killer = killer;
            this.hitInfo = hitInfo;
            this.skill = skill;
            this.eventNameHitStart = eventNameHitStart;
            this.hitCallback = hitCallback;
            this.eventNameHitEnd = eventNameHitEnd;
        }

        /// <summary>
        /// Hides the text shown over the target for a dodge or a critical hit.
        /// </summary>
        public TaskINodeSkillableHit SetDisableDialog(bool value)
        {
            disableDialog = value;
            return this;
        }

        public override IEnumerator Execute()
        {
            INodeDestroyable target = hitInfo.GetInfo().GetTarget();
            // A target already dead when the hit lands takes nothing more.
            if (target == null || SearchAllConstraints.Dead(target))
            {
                yield break;
            }

            OnExecute?.Invoke(hitInfo);

            if (!hitInfo.HasHit())
            {
                yield return Miss();
                yield break;
            }

            if (!disableDialog && hitInfo.GetHitType() == DamageConstant.HIT_TYPE.HIT_CRITICAL)
            {
                AppendStep(new StepHUDINodeTextInfoShow(target, 1.5f).SetLine2(I2.Loc.ScriptLocalization.UI.CharacCriticalShort, Color.white));
            }

            yield return Hurt();

            // The hit triggers of the target run once the damage is applied, and only while the
            // target still stands.
            if (!SearchAllConstraints.Dead(target))
            {
                yield return TriggerBuffsHit(target);
            }
        }

        /// <summary>
        /// Default hurt sequence: the hurt actions wait for the hit events, the callback adds its
        /// own effects on the step layer, then the damage is applied before the kill check.
        /// </summary>
        protected virtual IEnumerator Hurt()
        {
            INodeDestroyable target = hitInfo.GetInfo().GetTarget();
            AddAction(new ActionINodeDestroyableHurtInit(target, hitInfo));
            AddAction(new ActionINodeDestroyableHurtBegin(target, hitInfo, eventNameHitStart));
            if (hitCallback != null)
            {
                yield return hitCallback(target, GetParam<TimelineConfig.LAYER>(BlackboxConfig.PARAMS.STEP_LAYER));
            }

            AppendStep(new StepINodeAnimateStateFactory(target, GetHurtTrigger(), true));
            AddAction(new ActionINodeDestroyableHurtEnd(target, item, eventNameHitEnd, NodeConfig.TRIGGER.Hurt_End));

            yield return Execute(new TaskINodeDestroyableDamage(target, hitInfo, skill));
            yield return Kill();
        }

        /// <summary>
        /// The target still gets the hit events, so the attacker's sequence ends normally.
        /// </summary>
        protected virtual IEnumerator Miss()
        {
            INodeDestroyable target = hitInfo.GetInfo().GetTarget();
            if (!disableDialog)
            {
                AppendStep(new StepHUDINodeTextInfoShow(target, 1.5f).SetLine2(I2.Loc.ScriptLocalization.UI.Stat_Dodge_Name, Color.white));
            }

            if (hitCallback != null)
            {
                yield return hitCallback(target, GetParam<TimelineConfig.LAYER>(BlackboxConfig.PARAMS.STEP_LAYER));
            }
        }

        /// <summary>
        /// Range skills play the range reaction; melee skills and hits without a skill (buff
        /// damage) play the melee one.
        /// </summary>
        protected NodeConfig.TRIGGER GetHurtTrigger()
        {
            if (skill != null && skill.Get<SkillBehaviourType>() != null && skill.Get<SkillBehaviourType>().Is(SkillBehaviourType.TYPE.ATTACK_RANGE))
            {
                return NodeConfig.TRIGGER.Hurt_Range;
            }

            return NodeConfig.TRIGGER.Hurt_Melee;
        }

        /// <summary>
        /// Runs the kill check; when the target died, the kill triggers of the killer's buffs run
        /// with the target.
        /// </summary>
        protected IEnumerator Kill()
        {
            INodeDestroyable target = hitInfo.GetInfo().GetTarget();
            bool wasDead = SearchAllConstraints.Dead(target);

            yield return Execute(new TaskINodeSkillableKill(killer, hitInfo));

            if (wasDead || !SearchAllConstraints.Dead(target))
            {
                yield break;
            }

            INodeBuffable killerBuffable = killer as INodeBuffable;
            // A unit killing itself (buff damage) does not count as a kill.
            if (killerBuffable == null || killerBuffable == target as INodeBuffable)
            {
                yield break;
            }

            foreach (IBuffTriggerKill buffTrigger in new List<IBuffTriggerKill>(killerBuffable.GetBuffs().Gets<IBuffTriggerKill>()))
            {
                ITaskBuffKill task = buffTrigger.GetTask();
                if (task == null)
                {
                    continue;
                }

                task.SetNodeBuffable(killerBuffable);
                task.SetBuff(buffTrigger as Buff);
                task.SetTarget(target);
                yield return Execute(task);
            }
        }

        /// <summary>
        /// The source handed to the hit triggers is the attacker.
        /// </summary>
        protected IEnumerator TriggerBuffsHit(INodeDestroyable target)
        {
            INodeBuffable targetBuffable = target as INodeBuffable;
            if (targetBuffable == null)
            {
                yield break;
            }

            foreach (IBuffTriggerHit buffTrigger in new List<IBuffTriggerHit>(targetBuffable.GetBuffs().Gets<IBuffTriggerHit>()))
            {
                ITaskBuffHit task = buffTrigger.GetTask();
                if (task == null)
                {
                    continue;
                }

                task.SetNodeBuffable(targetBuffable);
                task.SetBuff(buffTrigger as Buff);
                task.SetSource(item);
                yield return Execute(task);
            }
        }

        protected override string AddToStringInfo()
        {
            return "target: " + hitInfo.GetInfo().GetTarget() + " hit: " + hitInfo.HasHit();
        }
    }
}
