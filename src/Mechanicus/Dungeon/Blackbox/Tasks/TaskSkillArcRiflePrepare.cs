using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	/// <summary>
	/// Prepare phase of the arc rifle: its discharge chains from the main target to the units of
	/// the cone behind it.
	/// </summary>
	public class TaskSkillArcRiflePrepare : TaskSkillAttackSingleTargetChainConeAreaPrepare {
		public TaskSkillArcRiflePrepare() {}

		public TaskSkillArcRiflePrepare(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}
	}
}
