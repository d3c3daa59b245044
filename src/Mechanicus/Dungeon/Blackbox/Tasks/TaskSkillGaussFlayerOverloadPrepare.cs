/*
 * Prepare phase of the gauss flayer overload, reusing the chained cone-area single-target
 * preparation unchanged; its constructors forward node and skill.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillGaussFlayerOverloadPrepare : TaskSkillAttackSingleTargetChainConeAreaPrepare {
		public TaskSkillGaussFlayerOverloadPrepare() {}

		public TaskSkillGaussFlayerOverloadPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}
	}
}
