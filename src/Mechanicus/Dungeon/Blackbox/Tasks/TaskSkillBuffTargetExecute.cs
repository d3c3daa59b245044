/*
 * Skill execution that, after the common execution, adds the skill's target buffs to every target
 * found by a buffable-target search and calls BuffAdded once per target.
 */
using ZenveVik.Utils.YieldInstruction;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public abstract class TaskSkillBuffTargetExecute : TaskINodeSkillableSkillExecute
    {
        protected TaskSkillBuffTargetExecute()
        {
        }

        protected TaskSkillBuffTargetExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public override IEnumerator Execute()
        {
            yield return base.Execute();

            // The skill must have both SkillBehaviourTarget and SkillBehaviourTargetBuffable; if
            // either is missing, this method throws. When no targets are found, no buffs are added
            // and BuffAdded is never called.
            SkillBehaviourTarget bTarget = skill.Get<SkillBehaviourTarget>();

            //target search
            TargetBuffableSearch search = new TargetBuffableSearch(this.item, bTarget.GetDefaultInfo());
            search.SearchTarget(false);
            foreach (TargetBuffableInfo infos in search.GetTargets())
            {
                //additional information processing
                var data = new TargetBuffableInfo(infos.GetTarget());
                data.SetResearcher(bTarget.GetDefaultInfo());

                //buff application
                foreach (Buff buff in skill.Get<SkillBehaviourTargetBuffable>().GetBuffs())
                {
                    yield return this.Execute(new TaskINodeBuffableAdd(data.GetTarget(), buff));
                }

                // Called after all buffs for this target are added, and receives the search result
                // rather than the rebuilt info.
                yield return BuffAdded(infos);
            }
        }

        protected abstract IEnumerator BuffAdded(TargetBuffableInfo target);
    }
}
