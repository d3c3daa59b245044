/*
 * Wraith melee execution with no overrides. The attack runs entirely through
 * TaskSkillAttackSingleTargetExecute, and the parameterised constructor only passes the node and
 * skill on.
 */
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.YieldInstruction;

using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillWraithMeleeExecute : TaskSkillAttackSingleTargetExecute {
		public TaskSkillWraithMeleeExecute() {}

		public TaskSkillWraithMeleeExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill) {}
	}
}
