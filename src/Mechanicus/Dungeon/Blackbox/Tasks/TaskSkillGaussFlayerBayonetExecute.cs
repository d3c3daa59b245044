/*
 * Gauss flayer bayonet execution. It overrides nothing, so it runs the single-target attack
 * execute flow exactly as the base class defines it, and its constructors only forward the node
 * and skill.
 */
using ZenveVik.Utils.YieldInstruction;

using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillGaussFlayerBayonetExecute : TaskSkillAttackSingleTargetExecute {
		public TaskSkillGaussFlayerBayonetExecute() {}

		public TaskSkillGaussFlayerBayonetExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill) {}
	}
}
