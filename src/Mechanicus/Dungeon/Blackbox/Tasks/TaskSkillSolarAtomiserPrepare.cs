using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	/// <summary>
	/// Aiming phase of the solar atomiser: a wide beam that pierces every unit along its line.
	/// </summary>
	public class TaskSkillSolarAtomiserPrepare : TaskSkillAttackLineThroughtTargetsPrepare {
		/// <summary>
		/// Radius of the beam, in world units.
		/// </summary>
		private const float LINE_WIDTH = 0.5f;

		public TaskSkillSolarAtomiserPrepare() {}

		public TaskSkillSolarAtomiserPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}

		protected override float GetLineWidth() {
			return LINE_WIDTH;
		}
	}
}
