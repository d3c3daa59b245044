using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	/// <summary>
	/// Prepare phase of the C'tan fire attack: the flames spread from the main target to the units
	/// of the cone behind it.
	/// </summary>
	public class TaskSkillCtanFireAttackPrepare : TaskSkillAttackSingleTargetChainConeAreaPrepare {
		public TaskSkillCtanFireAttackPrepare() {}

		public TaskSkillCtanFireAttackPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}
	}
}
