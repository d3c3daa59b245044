/*
 * Closes out an attack by a skill-capable node. If the attacker can carry buffs and the skill
 * carries the base-attack tag, it first runs the task that ends the base-attack buff. It then
 * records an attack-ended action, notifies OnExecute listeners and runs a global battle refresh in
 * its after-action state.
 */
using System.Collections;

using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskINodeSkillableAttackEnded : TaskItem<INodeSkillable> {
		private ISkill skill;

		/// <summary>
		/// Raised with the attacker and its skill once the attack is recorded as ended.
		/// </summary>
		public static event System.Action<INodeSkillable, ISkill> OnExecute;

		public TaskINodeSkillableAttackEnded(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable) {
			this.skill = skill;
		}

		public override IEnumerator Execute() {
			// A null skill skips only the buff step; the ended action, the event and the refresh
			// still happen.
			if (item is INodeBuffable nodeBuffable && skill != null
			                                       && skill.GetBehaviourTag().Has(
				                                       SkillBehaviourTag.TAG.BASE_ATTACK
			                                       )) {
				yield return Execute(new TaskINodeBuffableEndBaseAttack(nodeBuffable, skill));
			}

			AddAction(new ActionINodeAttackEnded(item));
			OnExecute?.Invoke(item, skill);
			yield return Execute(new TaskBattleGlobalRefresh(TaskBattleGlobalRefresh.STATE.AFTER_ACTION));
		}
	}
}
