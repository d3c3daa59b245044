/*
 * Defines a dialog bonus that carries only an AreaSpawnDataMb start position, and GetTaskTrigger
 * hands the whole object to a TaskEventActionRewardDlcHeretekChangePosition. It has no amount, so
 * quality and multiplier are never shown. It is always rewardable and has no icon or description.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
	[System.Serializable]
	public class DungeonEventDialogActionRewardDlcHeretekChangePosition : DungeonEventDialogActionReward
	{
		public DungeonEventDialogActionRewardDlcHeretekChangePosition()
		{
		}

		/// <summary>
		/// Nothing in this class reads it; it travels inside the object given to the task.
		/// </summary>
		public AreaSpawnDataMb.START_POSITION position;

		#region override
		protected override bool ShowQuality()
		{
			return false;
		}
		protected override bool ShowMultiplier()
		{
			return false;
		}

		public override ITaskDialogActionTrigger GetTaskTrigger()
		{
			return new TaskEventActionRewardDlcHeretekChangePosition(this);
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
			return null;
		}

		public override string GetActionDescription()
		{
			return null;
		}
        #endregion
    }
}
