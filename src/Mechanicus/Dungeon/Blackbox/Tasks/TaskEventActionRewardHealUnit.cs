/*
 * Repairs one living unit by a health amount through a repair task, then adds a line naming that
 * unit and the amount to the event dialog.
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
	/// Repairs one unit of the squad, the most damaged one the reward allows.
	/// </summary>
	public class TaskEventActionRewardHealUnit : TaskEventActionReward, ITaskInstant
	{
		private readonly INodeDestroyable target;

		private readonly int heal;

		public TaskEventActionRewardHealUnit(DungeonEventDialogActionRewardHeal action, INodeDestroyable target, int heal) : base(action)
		{
			this.target = target;
			this.heal = heal;
		}

		protected override IEnumerator Reward()
		{
			// A missing or dead unit, or a heal of zero or less, gives neither a repair nor a
			// dialog line.
			if (target == null || heal <= 0 || SearchAllConstraints.Dead(target))
			{
				yield break;
			}

			// The heal amount fills both values of a HEALTH damage entry, with no source entity.
			TargetDestroyableInfo targetInfo = new TargetDestroyableInfo(null, target)
				.OverrideDamages(new List<IHitInfoDamage> { new HitInfoDamage(heal, heal, DamageConstant.DAMAGE_TYPE.HEALTH) });
			HitInfoHeal hitInfo = new HitInfoHeal(targetInfo);

			// A unit at full health gets nothing back.
			if (!((IHitInfo) hitInfo).GetClampedValues().ContainsKey(EntityLife.TYPE.HEALTH))
			{
				yield break;
			}

			yield return Execute(new TaskINodeDestroyableRepair(target, hitInfo));

			// This line is only reached after the repair task has finished, and it shows the
			// requested amount.
			AppendStep(new StepUIDungeonEventDialogAddRewardHeal(target, heal));
		}
	}
}
