/*
 * Describes a bonus event action that lowers awakening by an amount, which is either fixed in the
 * inspector or derived from quality and multiplier. The amount is handed to
 * TaskEventActionRewardReduceAwakening.
 */
using System;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
	[Serializable]
	public class DungeonEventDialogActionRewardReduceAwakening : DungeonEventDialogActionReward
	{
		[SerializeField] private Boolean overrideAwakening;
		[ShowIf("overrideAwakening")] [SerializeField] private Int32 overridedAwakening;
		
		/// <summary>
		/// Priority -10 is set here so that this action sorts ahead of actions with higher levels
		/// in a choice.
		/// </summary>
		public DungeonEventDialogActionRewardReduceAwakening()
		{
			priorityLevel = -10;
		}

		/// <summary>
		/// Quality and multiplier are shown only when no fixed override amount is used.
		/// </summary>
		protected override bool ShowQuality()
		{
			return !overrideAwakening;
		}

		protected override bool ShowMultiplier()
		{
			return !overrideAwakening;
		}

		protected override void AfterMultiplier()
		{
		}

		public override ITaskDialogActionTrigger GetTaskTrigger()
		{
			// The amount is computed when the task is created, so later changes to quality or
			// config do not affect an existing task.
			return new TaskEventActionRewardReduceAwakening(this, GetAwakening());
		}

		public override DungeonEventDialogAction.TYPE GetActionType()
		{
			return TYPE.BONUS;
		}

		/// <summary>
		/// The override value takes precedence when set. Otherwise quality picks a point between
		/// the configured min and max, and the multiplier scales it before rounding: min 5, max 15,
		/// quality 0.5 and multiplier 1.5 give 10 × 1.5 = 15.
		/// </summary>
		int GetAwakening()
		{
			if(overrideAwakening)
			{
				return overridedAwakening;
			}
			
			
			var delta = Mathf.Lerp(AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventAwakeningDecreaseMin,
				AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventAwakeningDecreaseMax, this.Quality);
			
			return Mathf.RoundToInt(delta * multiplier);
		}

		public override bool CanReward()
		{
			// Not offered while the awake gauge already reads 0.
			if (DungeonManager.dungeonAwakeGauge.GetAwakeValue() == 0) return false;
			return true;
		}

		public override Sprite GetEventActionRewardIcon()
		{
			return AssetLibrary.Get<UIDungeonLibrary>().iconEventActionRewardAwakeningLevel;
		}

		public override string GetActionDescription()
		{
			return null;
		}
	}
}
