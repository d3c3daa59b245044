using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	/// <summary>
	/// Prepare phase of the overloaded gauss blaster, unchanged from the chain-cone-area prepare.
	/// </summary>
	public class TaskSkillGaussBlasterOverloadPrepare : TaskSkillAttackSingleTargetChainConeAreaPrepare {
		public TaskSkillGaussBlasterOverloadPrepare() {}

		public TaskSkillGaussBlasterOverloadPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}
	}
}
