/*
 * Base for instant skill tasks whose execution only adds the skill's owner buffs to the node
 * through ApplyBuffs; nothing else runs.
 */
using System.Collections;
using UnityEngine;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{

    public abstract class TaskINodeSkillableSkillActive<T> : TaskINodeSkillableSkill, ITaskInstant
    {

        protected TaskINodeSkillableSkillActive(INodeSkillable nodeSkillable, ISkill skill) 
            : base(nodeSkillable, skill)
        {
        }

        public override IEnumerator Execute()
        {
            yield return this.ApplyBuffs();
        }
    }
}
