/*
 * Execution of the bayonet pushback variant. With no overrides, it runs the single-target attack
 * execute flow of its base class as is, and its constructors forward node and skill.
 */
using ZenveVik.Utils.YieldInstruction;

using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillGaussFlayerBayonetPushbackExecute : TaskSkillAttackSingleTargetExecute {
		public TaskSkillGaussFlayerBayonetPushbackExecute() {}

		public TaskSkillGaussFlayerBayonetPushbackExecute(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}
	}
}
