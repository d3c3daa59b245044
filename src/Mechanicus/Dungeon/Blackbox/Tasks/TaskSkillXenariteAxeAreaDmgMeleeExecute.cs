/*
 * Xenarite axe area melee execution. It reuses the cone-area multi-projectile attack and overrides
 * only two values, setting both the wait between projectiles and the projectile limit for empty
 * nodes to zero.
 */
using ZenveVik.Utils.YieldInstruction;

using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillXenariteAxeAreaDmgMeleeExecute : TaskSkillAttackConeAreaTargetMultiProjectilesExecute {
		public TaskSkillXenariteAxeAreaDmgMeleeExecute() {}

		public TaskSkillXenariteAxeAreaDmgMeleeExecute(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}

		protected override float WaitBetweenProjectiles() {
			return 0;
		}

		protected override int GetMaxProjectilesOnEmptyNodes() {
			return 0;
		}
	}
}
