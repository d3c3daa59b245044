/*
 * Prepare phase of the bayonet pushback variant, taking the single-target attack preparation
 * unchanged; its constructors only forward node and skill.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillGaussFlayerBayonetPushbackPrepare : TaskSkillAttackSingleTargetPrepare {
		public TaskSkillGaussFlayerBayonetPushbackPrepare() {}

		public TaskSkillGaussFlayerBayonetPushbackPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}
	}
}
