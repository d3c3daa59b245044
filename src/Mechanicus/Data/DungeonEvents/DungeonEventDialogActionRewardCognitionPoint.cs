/*
 * Defines a dialog reward that adds or subtracts cognition points. GetTaskTrigger wraps the amount
 * and the add/subtract type in a TaskEventActionRewardCognitionPoint. The amount is either a fixed
 * value, set in the editor or through the two-argument constructor, or a gameplay config range
 * interpolated by Quality and scaled by multiplier. CanReward blocks the reward when the gauge
 * can't move in the chosen direction.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
	[System.Serializable]
	public class DungeonEventDialogActionRewardCognitionPoint : DungeonEventDialogActionReward
	{
		public DungeonEventDialogActionRewardCognitionPoint()
		{
			priorityLevel = -10;
		}

		/// <summary>
		/// Creates a fixed reward: GetCognition returns value as is, with neither Quality nor
		/// multiplier applied.
		/// </summary>
		public DungeonEventDialogActionRewardCognitionPoint(int value, TaskEventActionReward.TYPE type)
		{
			overrideCognition = true;
			overridedCognition = value;
			this.type = type;

			priorityLevel = -10;
		}

		#region members
		[SerializeField]
		public TaskEventActionReward.TYPE type;

		[SerializeField]
		private bool overrideCognition = false;
		[SerializeField, Sirenix.OdinInspector.ShowIf("overrideCognition", true)]
		private int overridedCognition;
		#endregion

		#region override
		/// <summary>
		/// Quality and multiplier only feed the computed amount, so both report as not shown once a
		/// fixed value is in use.
		/// </summary>
		protected override bool ShowQuality()
		{
			return !overrideCognition;
		}
		protected override bool ShowMultiplier()
		{
			return !overrideCognition;
		}
		protected override void AfterMultiplier()
		{
			
		}

		public override ITaskDialogActionTrigger GetTaskTrigger()
		{
			return new TaskEventActionRewardCognitionPoint(this, GetCognition(), type);
		}

		/// <summary>
		/// Reads the min/max pair that matches the type, and Lerp clamps Quality to 0..1. Example:
		/// ADD with min 10, max 30, Quality 0.5 and multiplier 1.5 gives 20 * 1.5 = 30. A type that
		/// is neither ADD nor SUBSTRACT yields 0.
		/// </summary>
		private int GetCognition()
		{
			if (overrideCognition)
			{
				return overridedCognition;
			}
			if (type == TaskEventActionReward.TYPE.ADD)
			{
				float cognition = Mathf.Lerp( AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventCognitionAddMin , AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventCognitionAddMax, Quality);
				return Mathf.RoundToInt(cognition * multiplier);
			}
			else if(type == TaskEventActionReward.TYPE.SUBSTRACT)
			{
				float cognition = Mathf.Lerp(AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventCognitionSubtractMin, AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventCognitionSubtractMax, Quality);
				return Mathf.RoundToInt(cognition * multiplier);
			}
			return 0;
		}

		/// <summary>
		/// Every type other than ADD, SUBSTRACT included, counts as MALUS.
		/// </summary>
		public override TYPE GetActionType()
		{
			if (type == TaskEventActionReward.TYPE.ADD)
			{
				return TYPE.BONUS;
			}
			else
			{
				return TYPE.MALUS;
			}
		}

		/// <summary>
		/// Refuses only a move that can't change the gauge: adding to a full gauge or subtracting
		/// from an empty one.
		/// </summary>
		public override bool CanReward()
		{
			if (type == TaskEventActionReward.TYPE.ADD && SearchNodePlayerConstraints.IsCognitionGaugeFull())
			{
				return false;
			}
			else if (type == TaskEventActionReward.TYPE.SUBSTRACT && SearchNodePlayerConstraints.IsCognitionGaugeEmpty())
			{
				return false;
			}
			return true;
		}

		public override Sprite GetEventActionRewardIcon()
		{
			return AssetLibrary.Get<UIDungeonLibrary>().iconEventActionRewardCognition;
		}

        public override string GetActionDescription()
        {
			return null;
		}
		#endregion
	}
}
