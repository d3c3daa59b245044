using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	/// <summary>
	/// Prepare phase of the xenos volkite blaster: its ray chains from the main target to the units
	/// of the cone behind it.
	/// </summary>
	public class TaskSkillVolkiteBlasterXenosPrepare : TaskSkillAttackSingleTargetChainConeAreaPrepare {
		public TaskSkillVolkiteBlasterXenosPrepare() {}

		public TaskSkillVolkiteBlasterXenosPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}
	}
}
