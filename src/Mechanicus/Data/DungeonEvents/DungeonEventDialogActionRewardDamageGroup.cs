/*
 * Defines a dialog malus that deals the same damage to every playable unit able to take it. The
 * amount is a fixed editor value or the group damage min/max from the gameplay config,
 * interpolated by Quality and scaled by multiplier. GetTaskTrigger collects the targets and passes
 * them with that amount to a TaskEventActionRewardDamageGroup.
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
	public class DungeonEventDialogActionRewardDamageGroup : DungeonEventDialogActionReward
	{
		public DungeonEventDialogActionRewardDamageGroup()
		{
			priorityLevel = -10;
		}
		#region members
		[SerializeField]
		private bool overrideDamage = false;
		[SerializeField, Sirenix.OdinInspector.ShowIf("overrideDamage", true)]
		private int overridedDamage;
		#endregion

		#region override
		protected override bool ShowQuality()
		{
			return !overrideDamage;
		}
		protected override bool ShowMultiplier()
		{
			return !overrideDamage;
		}
		protected override void AfterMultiplier()
		{

		}

		public override int GetPriorityLevel()
		{
			return -10;
		}

		public override bool CanReward()
		{
			return true;
		}
		private int GetDamage()
		{
			if (overrideDamage)
			{
				return overridedDamage;
			}
			// Same formula as the single-target damage but with the group pair: min 2, max 6,
			// Quality 0.5 and multiplier 1 give 4.
			float lifeQuality = Mathf.Lerp(AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventDamageGroupMin, AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventDamageGroupMax, Quality);
			return Mathf.RoundToInt(lifeQuality * multiplier);
		}

		public override ITaskDialogActionTrigger GetTaskTrigger()
		{
			int damage = GetDamage();
			List<INodeDestroyable> allowedTarget = new List<INodeDestroyable>();
			// Unlike the single-target version there is no HasMaxHpHealth or unit-type filter: any
			// living destroyable unit with more health than the damage is hit.
			foreach (var entity in DungeonManager.GetAllMechanicusPlayable())
			{
				if (!(entity is INodeDestroyable entityDestroyable))
				{
					continue;
				}
				if (SearchAllConstraints.Dead(entity))
				{
					continue;
				}
				if (entityDestroyable.GetLife().Get(Data.Entities.EntityLife.TYPE.HEALTH) <= damage)
				{
					continue;
				}
				allowedTarget.Add(entityDestroyable);
			}
			// No qualifying unit means no task, so null is returned.
			if (allowedTarget.Count == 0)
			{
				return null;
			}

			return new TaskEventActionRewardDamageGroup(this, allowedTarget, damage);
		}

		public override TYPE GetActionType()
		{
			return TYPE.DAMAGED;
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
