/*
 * Base for instant skill tasks whose execution only strips, through RemoveBuffs, the node buffs
 * matching the skill's owner buffs.
 */
using System.Collections;
using UnityEngine;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{

    public abstract class TaskINodeSkillableSkillDeactive : TaskINodeSkillableSkill, ITaskInstant
    {

        protected TaskINodeSkillableSkillDeactive(INodeSkillable nodeSkillable, ISkill skill)
            : base(nodeSkillable, skill)
        {
        }

        public override IEnumerator Execute()
        {
            yield return this.RemoveBuffs();
        }
    }
}
