/*
 * Defines a dialog bonus that grants blackstone, handed to a TaskEventActionRewardBlackstone.
 * GetData adds the player's BlackstoneModifier percentage from the save settings on top of either
 * a fixed editor value or a randomised config amount.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using PlayerData= Mechanicus.Saves.SaveManager;

namespace Mechanicus.Data.DungeonEvents
{
	[System.Serializable]
	public class DungeonEventDialogActionRewardData : DungeonEventDialogActionReward
	{
		public DungeonEventDialogActionRewardData()
		{
			this.priorityLevel = -10;
		}
		#region members
		[SerializeField]
		private bool overrideData = false;
		[SerializeField, Sirenix.OdinInspector.ShowIf("overrideData", true)]
		private int overridedData;
		#endregion

		#region override
		protected override bool ShowQuality()
		{
			return !overrideData;
		}
		protected override bool ShowMultiplier()
		{
			return !overrideData;
		}
		/// <summary>
		/// Passing false skips the modifier, but GetTaskTrigger uses the default, so the modifier
		/// is applied.
		/// </summary>
		private int GetData(bool modifier = true)
		{
			float blackstonePercent = 0;
			if (modifier)
			{
				blackstonePercent = PlayerData.Get().dataArk.Settings.BlackstoneModifier / 100.0f;
			}


			if (overrideData)
			{
				// The bonus is truncated: fixed 50 with a modifier of 25 gives 50 + 12 = 62.
				return overridedData + (int)(overridedData * blackstonePercent);
			}
			float interval = AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardRandomIntervalBlackstone;
			// Quality is jittered by up to interval either way and then clamped. Quality 0.9 with
			// interval 0.2 draws from 0.7 to 1.1, and anything above 1 becomes 1.
			float intervalQuality = Random.Range(Quality - interval, Quality + interval);
			intervalQuality = Mathf.Clamp01(intervalQuality);
			float data = Mathf.Lerp(AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventBlackstoneMin, AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventBlackstoneMax, intervalQuality);
			data *= multiplier;
			// This path rounds once at the end instead of truncating the bonus as the fixed path
			// does.
			return Mathf.RoundToInt(data + (data * blackstonePercent));
		}

		public override ITaskDialogActionTrigger GetTaskTrigger()
		{
			return new TaskEventActionRewardBlackstone(this, GetData());
		}
		public override TYPE GetActionType()
		{
			return TYPE.BONUS;
		}
		public override bool CanReward()
		{
			return true;
		}

		public override Sprite GetEventActionRewardIcon()
		{
			return AssetLibrary.Get<UIDungeonLibrary>().iconEventActionRewardBlackstone;
		}

		public override string GetActionDescription()
		{
			return null;
		}
		#endregion
	}
}
