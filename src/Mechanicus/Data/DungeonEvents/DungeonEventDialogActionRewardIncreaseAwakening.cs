/*
 * Defines a dialog effect that raises awakening by an amount handed to a
 * TaskEventActionRewardIncreaseAwakening, and it reports itself as MALUS. The amount is a fixed
 * editor value or the config increase min/max interpolated by Quality and scaled by multiplier.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;


namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public class DungeonEventDialogActionRewardIncreaseAwakening : DungeonEventDialogActionReward
    {
		public DungeonEventDialogActionRewardIncreaseAwakening()
        {

        }
		#region members
		[SerializeField]
		private bool overrideAwakening = false;
		[SerializeField, Sirenix.OdinInspector.ShowIf("overrideAwakening", true)]
		private int overridedAwakening;
		#endregion

		#region override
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
		/// <summary>
		/// The empty constructor doesn't set priorityLevel; the priority comes from this override.
		/// </summary>
		public override int GetPriorityLevel()
		{
			return -40;
		}

		/// <summary>
		/// Always true, with no gauge check like the cognition reward's.
		/// </summary>
		public override bool CanReward()
		{
			return true;
		}
		/// <summary>
		/// Example: min 1, max 5, Quality 0.5 and multiplier 2 give 3 * 2 = 6. A fixed value skips
		/// both Quality and multiplier.
		/// </summary>
		private int GetAwakening()
		{
			if (overrideAwakening)
			{
				return overridedAwakening;
			}
			float awakeningQuality = Mathf.Lerp(AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventAwakeningIncreaseMin, AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventAwakeningIncreaseMax, Quality);
			return Mathf.RoundToInt(awakeningQuality * multiplier);
		}

		public override ITaskDialogActionTrigger GetTaskTrigger()
		{
			return new TaskEventActionRewardIncreaseAwakening(this, GetAwakening());
		}

		public override TYPE GetActionType()
		{
			return TYPE.MALUS;
		}
		public override Sprite GetEventActionRewardIcon()
		{
			return AssetLibrary.Get<UIDungeonLibrary>().iconEventActionRewardAwakeningLevel;
		}

		public override string GetActionDescription()
		{
			return null;
		}
		#endregion
	}
}
