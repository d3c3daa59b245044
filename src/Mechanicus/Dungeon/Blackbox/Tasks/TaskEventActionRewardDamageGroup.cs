/*
 * Reward task that hits each target of a list with the same flat health damage, one damage task
 * after the other, and lists the reward once if any unit was hit.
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
	/// Deals the same damage to every unit of the squad it cannot kill, straight to their health.
	/// </summary>
	public class TaskEventActionRewardDamageGroup : TaskEventActionReward, ITaskInstant
	{
		private readonly List<INodeDestroyable> targets;

		private readonly int damage;

		public TaskEventActionRewardDamageGroup(DungeonEventDialogActionRewardDamageGroup action, List<INodeDestroyable> targets, int damage) : base(action)
		{
			// The list is copied, so later changes to the caller's list do not change who is hit;
			// a null list leaves no target.
			this.targets = targets != null ? new List<INodeDestroyable>(targets) : new List<INodeDestroyable>();
			this.damage = damage;
		}

		protected override IEnumerator Reward()
		{
			if (damage <= 0)
			{
				yield break;
			}

			bool hit = false;
			foreach (INodeDestroyable target in targets)
			{
				// Null targets and units already dead when the reward pays are skipped.
				if (target == null || SearchAllConstraints.Dead(target))
				{
					continue;
				}

				// Both values of the damage are the given amount and its type is HEALTH, passed as
				// a flat hit so the damage task applies it as set here.
				TargetDestroyableInfo targetInfo = new TargetDestroyableInfo(null, target)
					.OverrideDamages(new List<IHitInfoDamage> { new HitInfoDamage(damage, damage, DamageConstant.DAMAGE_TYPE.HEALTH) });
				IHitInfo hitInfo = new HitInfoFlatDamage(targetInfo);
				yield return Execute(new TaskINodeDestroyableDamage(target, hitInfo, null));
				hit = true;
			}

			// With no unit hit, nothing is listed in the dialog.
			if (hit)
			{
				AppendStep(new StepUIDungeonEventDialogAddRewardDamageAll(damage));
			}
		}
	}
}
