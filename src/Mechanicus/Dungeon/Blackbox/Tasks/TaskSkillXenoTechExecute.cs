/*
 * Plays the xeno-tech skill on an interactive node. The unit turns to face the target, pauses,
 * plays its interact animation, then disables the target through TaskINodeInteractiveDisable
 * before a short closing wait. The target comes only from the three-argument constructor, so the
 * parameterless one leaves it null.
 */
using System.Collections;
using DG.Tweening;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSkillXenoTechExecute : TaskINodeSkillableSkillExecute
    {
        private INodeInteractive target;
        
        public TaskSkillXenoTechExecute()
        {
        }

        public TaskSkillXenoTechExecute(INodeSkillable nodeSkillable, ISkill skill, INodeInteractive target) : base(nodeSkillable, skill)
        {
            this.target = target;
        }

        public override IEnumerator Execute()
        {
            yield return base.Execute();
            // The turn is marked instant, and the waits around the animation space it out before
            // the disable runs.
            AppendStep(new StepINodeLookAt(item, target.GetCenterPosition(), 360f, Ease.InSine).SetInstant(), null);
            AppendStep(new StepWait(0.5f));
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Interract, true));
            AppendStep(new StepWait(1.5f));
            yield return Execute(new TaskINodeInteractiveDisable(target));
            AppendStep(new StepWait(0.5f));
        }
    }
}
