/*
 * Skill execution that first asks the player to choose among canticles and uses the skill only if
 * that choice is not cancelled. Either way, the skill ends through TaskINodeSkillableSkillEnd.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Data.Canticles;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeSkillableSkillCanticleSelectExecute : TaskINodeSkillableSkillExecute
    {

        private List<Canticle> canticles;

        public TaskINodeSkillableSkillCanticleSelectExecute()
        {

        }

        public TaskINodeSkillableSkillCanticleSelectExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {

        }

        /// <summary>
        /// Must be called before Execute; a null list makes Execute throw when it iterates.
        /// </summary>
        public void SetCanticles(List<Canticle> canticles)
        {
            this.canticles = canticles;
        }

        public override IEnumerator Execute()
        {
            bool cancel = false;
            foreach (Canticle c in this.canticles)
            {
            }
            
            yield return base.Execute(new TaskCanticleChoose(this.canticles, false)
                    .OnEnd(delegate(bool b) { cancel = b; })
                    .SetTechpriest(this.item as NodeTechpriest));

            // On cancel, base Execute is skipped, so no owner buffs, skill use or tactical point
            // cost are applied before the skill ends.
            if (cancel)
            {
                yield return base.Execute(new TaskINodeSkillableSkillEnd(this.item, this.skill));
                yield break;
            }

            yield return base.Execute();

            yield return base.Execute(new TaskINodeSkillableSkillEnd(this.item, this.skill));
        }

    }
}
