using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	/// <summary>
	/// Prepare phase of the tesla carbine: its lightning chains from the main target to the units
	/// of the cone behind it.
	/// </summary>
	public class TaskSkillTeslaCarbinePrepare : TaskSkillAttackSingleTargetChainConeAreaPrepare {
		public TaskSkillTeslaCarbinePrepare() {}

		public TaskSkillTeslaCarbinePrepare(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}
	}
}
