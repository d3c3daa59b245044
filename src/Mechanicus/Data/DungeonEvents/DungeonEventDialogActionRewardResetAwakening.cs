/*
 * Describes a bonus event action that creates a TaskEventActionRewardResetAwakening, with no
 * quality or multiplier settings.
 */
using System;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
	[Serializable]
	public class DungeonEventDialogActionRewardResetAwakening : DungeonEventDialogActionReward
	{
		public DungeonEventDialogActionRewardResetAwakening()
		{
		}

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
			return new TaskEventActionRewardResetAwakening(this);
		}

		public override DungeonEventDialogAction.TYPE GetActionType()
		{
			return TYPE.BONUS;
		}

		public override bool CanReward()
		{
			// Always offered, unlike the reduce reward, which is withheld while the gauge is at 0.
			return true;
		}

		public override Sprite GetEventActionRewardIcon()
		{
			// Shares the awakening-level icon with the reduce reward.
			return AssetLibrary.Get<UIDungeonLibrary>().iconEventActionRewardAwakeningLevel;
		}
		
		public override string GetActionDescription()
		{
			return null;
		}
	}
}
