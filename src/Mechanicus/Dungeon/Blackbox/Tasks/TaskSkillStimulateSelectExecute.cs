/*
 * Buffs the unit chosen earlier. After the base execute it queues facing, the command animation, a
 * one-second wait and the buff effect. It then adds each buff of the skill's target behaviour as
 * its own awaited task, waits one more second and ends the skill.
 */
using System.Collections;
using DG.Tweening;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Stimulates the techpriest chosen during preparation: the buffs the skill gives its target
    /// (its damage, critical and movement gains) are added to it, then the skill ends.
    /// </summary>
    public class TaskSkillStimulateSelectExecute : TaskINodeSkillableSkillExecute
    {
        /// <summary>
        /// The unit picked in preparation; it may be the caster itself.
        /// </summary>
        private INodeControllable target;

        public TaskSkillStimulateSelectExecute()
        {
        }

        public TaskSkillStimulateSelectExecute(INodeSkillable nodeSkillable, ISkill skill, INodeControllable target) : base(nodeSkillable, skill)
        {
            this.target = target;
        }

        public override IEnumerator Execute()
        {
            yield return base.Execute();

            INodeBuffable targetBuffable = target as INodeBuffable;
            // A target that is not buffable skips all visuals and buffs, but the skill still ends
            // below.
            if (targetBuffable != null)
            {
                if (item.Get() != target.Get())
                {
                    // Skipped when the caster targets itself; the turn is marked instant.
                    AppendStep(new StepINodeLookAt(item, target.GetCenterPosition(), 360f, Ease.InSine).SetInstant());
                }

                AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Command, true));
                AppendStep(new StepWait(1f));

                VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
                if (library != null && library.genericBuffAdded != null)
                {
                    AppendStep(new StepVFXPlay<VFX>(library.genericBuffAdded, target.GetCenterPosition()));
                }

                // Without a target-buffable behaviour on the skill, only the visuals and waits are
                // queued.
                SkillBehaviourTargetBuffable behaviourTargetBuffable = skill.Get<SkillBehaviourTargetBuffable>();
                if (behaviourTargetBuffable != null)
                {
                    foreach (Buff buff in behaviourTargetBuffable.GetBuffs())
                    {
                        yield return Execute(new TaskINodeBuffableAdd(targetBuffable, buff));
                    }
                }

                AppendStep(new StepWait(1f));
            }

            // Reached whether or not the target was buffable, so the skill end task runs on every
            // execute that gets past base.Execute.
            yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
        }

        protected override string AddToStringInfo()
        {
            return "target: " + target;
        }
    }
}
