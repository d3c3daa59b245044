/*
 * Gauss flayer execution with no overrides of its own. Every step of the attack comes from
 * TaskSkillAttackSingleTargetExecute, and the parameterised constructor just hands the node and
 * skill to the base.
 */
using ZenveVik.AssetLibrary;
using ZenveVik.Utils;
using ZenveVik.Utils.YieldInstruction;

using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillGaussFlayerExecute : TaskSkillAttackSingleTargetExecute {
		public TaskSkillGaussFlayerExecute() {}

		public TaskSkillGaussFlayerExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill) {}
	}
}
