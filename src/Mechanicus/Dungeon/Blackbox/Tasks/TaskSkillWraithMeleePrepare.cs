/*
 * Prepare phase of the wraith melee attack, taking the single-target preparation as is; the
 * constructors forward node and skill.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillWraithMeleePrepare : TaskSkillAttackSingleTargetPrepare {
		public TaskSkillWraithMeleePrepare() {}

		public TaskSkillWraithMeleePrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill) {}
	}
}
