/*
 * Common execution for skills used through the task flow. Owner buffs are applied first. A
 * TaskINodeSkillableSkillUse then runs with counts and costs taken from overridable methods, and
 * finally the turn entities UI is refreshed. Special, opportunity and counter-attack attacks stop
 * right after the buffs, so they record no use and spend no tactical points or equipment.
 */
using ZenveVik.Utils.YieldInstruction;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public abstract class TaskINodeSkillableSkillExecute : TaskINodeSkillableSkill, ITaskNodeSkillableExecute, ITaskNodeSkillable
    {
        protected TaskINodeSkillableSkillExecute()
        {
        }

        protected TaskINodeSkillableSkillExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public override IEnumerator Execute()
        {
            yield return this.ApplyBuffs();

            ITaskNodeSkillableSkillAttack attackTask = this as ITaskNodeSkillableSkillAttack;
            if (attackTask != null)
            {
                if (attackTask.GetAttackType() == TaskConfig.TASK_ATTACK_TYPE.SPECIAL
                    || attackTask.GetAttackType() == TaskConfig.TASK_ATTACK_TYPE.OPPORTUNITY
                    || attackTask.GetAttackType() == TaskConfig.TASK_ATTACK_TYPE.COUNTER_ATTACK)
                {
                    yield break;
                }
            }

            bool useSkill = true;
            bool useEquipment = true;
            int nbUseEquipment = 1;

            INodeBuffable iNodeBuffable = this.item as INodeBuffable;
            if (iNodeBuffable != null)
            {
                BuffMultiTask buffMultiTask = iNodeBuffable.GetBuffs().Get<BuffMultiTask>();
                // An active BuffMultiTask lets a base attack go uncounted. The buff is consumed,
                // the skill use is not recorded and the equipment use count is 0. useEquipment
                // stays true, so the equipment task still runs.
                if (buffMultiTask != null && buffMultiTask.IsActive() && attackTask != null && this.skill.GetBehaviourTag().Has(SkillBehaviourTag.TAG.BASE_ATTACK))
                {
                    buffMultiTask.Use();
                    useSkill = false;
                    nbUseEquipment = 0;
                }
            }

            yield return base.Execute(new TaskINodeSkillableSkillUse(
                this.item,
                this.skill,
                this.GetNbUse(),
                this.GetNbUseInTurn(),
                this.GetNbUseTotal(),
                this.GetTacticalPointCost(),
                this.DisplaySpendTacticalPoint(),
                useSkill,
                useEquipment,
                nbUseEquipment
                ));

            this.AppendStep(new StepUITurnEntitiesRefresh());

            yield break;
        }

        protected virtual float GetNbUse()
        {
            return 1f;
        }

        protected virtual int GetNbUseInTurn()
        {
            // Returns the in-turn use count as it will be after this use: 2 prior uses gives 3.
            return this.skill.GetData().nbUseInTurn + 1;
        }

        protected virtual int GetNbUseTotal()
        {
            // Same rule for the total count: the current value plus one.
            return this.skill.GetData().nbUseTotal + 1;
        }

        protected virtual int GetTacticalPointCost()
        {
            // Skills without SkillBehaviourTacticalPointCost cost 0, and the use task then adds no
            // spend action.
            int tacticalPoint = 0;
            SkillBehaviourTacticalPointCost tacticalPointCost = this.skill.Get<SkillBehaviourTacticalPointCost>();

            if (tacticalPointCost != null)
            {
                tacticalPoint = tacticalPointCost.GetCost();
            }

            return tacticalPoint;
        }

        /// <summary>
        /// Subclasses can return false to spend tactical points without the spend display.
        /// </summary>
        protected virtual bool DisplaySpendTacticalPoint()
        {
            return true;
        }
    }
}
