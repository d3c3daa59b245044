/*
 * Abstract base for skill attack preparation tasks; it only passes both constructors on to
 * TaskINodeSkillableSkillPrepare.
 */
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public abstract class TaskSkillAttackPrepare : TaskINodeSkillableSkillPrepare
	{
		protected TaskSkillAttackPrepare() { }
		protected TaskSkillAttackPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill) { }
	}
}
