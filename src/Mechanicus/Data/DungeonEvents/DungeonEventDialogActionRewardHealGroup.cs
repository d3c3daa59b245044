/*
 * Defines a dialog bonus that heals by the same amount every living playable unit for which
 * HasMaxHpHealth is false, given to a TaskEventActionRewardHealGroup. The amount is a fixed editor
 * value or the group heal min/max interpolated by Quality and scaled by multiplier.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
	[System.Serializable]
	public class DungeonEventDialogActionRewardHealGroup : DungeonEventDialogActionReward
	{
		public DungeonEventDialogActionRewardHealGroup()
		{
			priorityLevel = -10;
		}
		#region members
		[SerializeField]
		private bool overrideHeal = false;
		[SerializeField, Sirenix.OdinInspector.ShowIf("overrideHeal", true)]
		private int overridedHeal;
		#endregion

		#region override
		protected override bool ShowQuality()
		{
			return !overrideHeal;
		}
		protected override bool ShowMultiplier()
		{
			return !overrideHeal;
		}
		protected override void AfterMultiplier()
		{

		}
		public override int GetPriorityLevel()
		{
			return -10;
		}
		private int GetHeal()
		{
			if (overrideHeal)
			{
				return overridedHeal;
			}
			// Example: group min 2, max 10, Quality 0.5 and multiplier 1.25 give 6 * 1.25 = 7.5,
			// and RoundToInt rounds that half to the even 8.
			float lifeQuality = Mathf.Lerp(AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventHealGroupMin, AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventHealGroupMax, Quality);
			return Mathf.RoundToInt(lifeQuality * multiplier);
		}

		/// <summary>
		/// Always true, even when no unit would pass the target filter.
		/// </summary>
		public override bool CanReward()
		{
			return true;
		}

		public override ITaskDialogActionTrigger GetTaskTrigger()
		{
			List<INodeDestroyable> allowedTarget = new List<INodeDestroyable>();

			// There is no unit-type constraint here, unlike the single heal.
			foreach (var entity in DungeonManager.GetAllMechanicusPlayableNotDead())
			{
				if (!(entity is INodeDestroyable entityDestroyable))
				{
					continue;
				}
				if (SearchINodeDestroyableConstraints.HasMaxHpHealth(entityDestroyable))
				{
					continue;
				}
				allowedTarget.Add(entityDestroyable);
			}
				
			// The list is passed even when empty, whereas the damage group returns null in that
			// case.
			return new TaskEventActionRewardHealGroup(this, allowedTarget, GetHeal());
		}

		public override TYPE GetActionType()
		{
			return TYPE.BONUS;
		}
		public override Sprite GetEventActionRewardIcon()
		{
			return AssetLibrary.Get<UIDungeonLibrary>().iconEventActionRewardLifeTp;
		}

		public override string GetActionDescription()
		{
			return null;
		}
		#endregion
	}
}
