using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	/// <summary>
	/// Prepare phase of the cognis flamer: a cone of flames in front of the unit, whose attack also
	/// burns the empty nodes of the cone.
	/// </summary>
	public class TaskSkillCognisFlamerPrepare : TaskSkillAttackConeAreaTargetMultiProjectilesPrepare {
		public TaskSkillCognisFlamerPrepare() {}

		public TaskSkillCognisFlamerPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}
	}
}
