/*
 * Prepare task for canticle-selecting skills; it adds only constructors and keeps all preparation
 * behaviour of TaskINodeSkillableSkillPrepare.
 */
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{

    public class TaskINodeSkillableSkillCanticleSelectPrepare : TaskINodeSkillableSkillPrepare
    {

        public TaskINodeSkillableSkillCanticleSelectPrepare()
        {

        }

        public TaskINodeSkillableSkillCanticleSelectPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }
    }
}
