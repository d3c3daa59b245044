/*
 * Prepare phase of the gauss flayer bayonet, reusing the single-target attack preparation
 * unchanged; the constructors pass node and skill through.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillGaussFlayerBayonetPrepare : TaskSkillAttackSingleTargetPrepare {
		public TaskSkillGaussFlayerBayonetPrepare() {}

		public TaskSkillGaussFlayerBayonetPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill) {}
	}
}
