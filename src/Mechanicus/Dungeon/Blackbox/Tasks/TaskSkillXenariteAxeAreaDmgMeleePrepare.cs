/*
 * Prepare phase of the xenarite axe area melee, reusing the cone-area multi-projectile preparation
 * unchanged; its constructors forward node and skill.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillXenariteAxeAreaDmgMeleePrepare : TaskSkillAttackConeAreaTargetMultiProjectilesPrepare {
		public TaskSkillXenariteAxeAreaDmgMeleePrepare() {}

		public TaskSkillXenariteAxeAreaDmgMeleePrepare(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}
	}
}
