/*
 * Repairs each listed unit that is alive by the same health amount, one repair task at a time in
 * list order, then adds a single heal-all line to the event dialog, but only if at least one unit
 * was actually repaired.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Constants;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Repairs every damaged unit of the squad by the same amount.
	/// </summary>
	public class TaskEventActionRewardHealGroup : TaskEventActionReward, ITaskInstant
	{
		private readonly List<INodeDestroyable> targets;

		private readonly int heal;

		public TaskEventActionRewardHealGroup(DungeonEventDialogActionRewardHealGroup action, List<INodeDestroyable> targets, int heal) : base(action)
		{
			// The list is copied, so later changes to the caller's list do not change the targets;
			// a null list becomes empty and the reward then adds nothing.
			this.targets = targets != null ? new List<INodeDestroyable>(targets) : new List<INodeDestroyable>();
			this.heal = heal;
		}

		protected override IEnumerator Reward()
		{
			if (heal <= 0)
			{
				yield break;
			}

			bool healed = false;
			foreach (INodeDestroyable target in targets)
			{
				if (target == null || SearchAllConstraints.Dead(target))
				{
					continue;
				}

				// The heal amount is passed as both values of a HEALTH damage entry, with no
				// source entity.
				TargetDestroyableInfo targetInfo = new TargetDestroyableInfo(null, target)
					.OverrideDamages(new List<IHitInfoDamage> { new HitInfoDamage(heal, heal, DamageConstant.DAMAGE_TYPE.HEALTH) });
				HitInfoHeal hitInfo = new HitInfoHeal(targetInfo);
				// A unit whose clamped values hold no HEALTH entry gets no repair and does not
				// count as healed.
				if (!((IHitInfo) hitInfo).GetClampedValues().ContainsKey(EntityLife.TYPE.HEALTH))
				{
					continue;
				}

				yield return Execute(new TaskINodeDestroyableRepair(target, hitInfo));
				healed = true;
			}

			// With three targets, two dead and one with no HEALTH entry, no unit was repaired and
			// no dialog line is added.
			if (healed)
			{
				AppendStep(new StepUIDungeonEventDialogAddRewardHealAll(heal));
			}
		}
	}
}
