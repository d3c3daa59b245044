/*
 * Plays the enginseer heal on one destroyable target: a praying animation and a short wait, buff
 * and heal effects at the target's center, then a repair task carrying healValue as a health hit,
 * a longer wait, the base execute steps and finally the skill-end task.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.Inputs;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSkillEnginseerHealExecute : TaskINodeSkillableSkillExecute
    {
        private INodeDestroyable target;
        /// <summary>
        /// Amount restored, set only by the full constructor; the parameterless one leaves it at 0
        /// and target null.
        /// </summary>
        private readonly int healValue;
        public TaskSkillEnginseerHealExecute()
        {
        }

        public TaskSkillEnginseerHealExecute(INodeSkillable nodeSkillable, ISkill skill, INodeDestroyable target, int healValue) : base(nodeSkillable, skill)
        {
            this.target = target;
            this.healValue = healValue;
        }

        public override IEnumerator Execute()
        {
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Praying, true));
            AppendStep(new StepWait(1.3f));
            AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().genericBuffAdded, target.GetCenterPosition()));
            // The heal is expressed as a hit whose damage list is replaced by one health entry
            // with both values set to healValue, then wrapped in HitInfoHeal.
            TargetDestroyableInfo targetInfo = new TargetDestroyableInfo(item, target);
            targetInfo.OverrideDamages(new List<IHitInfoDamage>()
                {new HitInfoDamage(healValue, healValue, DamageConstant.DAMAGE_TYPE.HEALTH)});
            HitInfoHeal hitInfo = new HitInfoHeal(targetInfo);
            AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().heal, target.GetCenterPosition()));
            // Yielding waits for the repair task to finish before the 4-second wait and the skill
            // end.
            yield return Execute(new TaskINodeDestroyableRepair(target, hitInfo));
            AppendStep(new StepWait(4f));
            yield return base.Execute();
            yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
        }
    }
}
