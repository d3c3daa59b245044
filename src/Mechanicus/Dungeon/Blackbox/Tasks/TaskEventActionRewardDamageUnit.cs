/*
 * Reward task that deals a flat health damage to a single unit through the damage task, then lists
 * the unit and the amount in the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Constants;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Deals damage to one unit of the squad, straight to its health. The unit was picked among
	/// those it cannot kill.
	/// </summary>
	public class TaskEventActionRewardDamageUnit : TaskEventActionReward, ITaskInstant
	{
		private readonly int damage;

		private readonly INodeDestroyable target;

		public TaskEventActionRewardDamageUnit(DungeonEventDialogActionRewardDamage action, int damage, INodeDestroyable target) : base(action)
		{
			this.damage = damage;
			this.target = target;
		}

		protected override IEnumerator Reward()
		{
			// A missing target, a damage of zero or less, or a unit already dead skips both the
			// hit and the listing.
			if (target == null || damage <= 0 || SearchAllConstraints.Dead(target))
			{
				yield break;
			}

			TargetDestroyableInfo targetInfo = new TargetDestroyableInfo(null, target)
				.OverrideDamages(new List<IHitInfoDamage> { new HitInfoDamage(damage, damage, DamageConstant.DAMAGE_TYPE.HEALTH) });
			IHitInfo hitInfo = new HitInfoFlatDamage(targetInfo);
			yield return Execute(new TaskINodeDestroyableDamage(target, hitInfo, null));

			// The reward is listed only after the damage task has run.
			AppendStep(new StepUIDungeonEventDialogAddRewardDamage(target, damage));
		}
	}
}
