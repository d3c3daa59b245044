/*
 * Describes a malus event action that changes initiative. It passes a signed value to the
 * TaskEventActionRewardNecronInitiative it creates and takes no quality or multiplier.
 */
using System;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using Mechanicus.Utils;

namespace Mechanicus.Data.DungeonEvents
{
	[Serializable]
	public class DungeonEventDialogActionRewardNecronInitiative : DungeonEventDialogActionReward
	{
		public INITIATIVE initiative;

		/// <summary>
		/// Priority -10 puts it ahead of actions with higher levels when a choice sorts its
		/// actions.
		/// </summary>
		public override int GetPriorityLevel()
		{
			return -10;
		}

		protected override bool ShowQuality()
		{
			return false;
		}

		protected override bool ShowMultiplier()
		{
			return false;
		}

		public override bool CanReward()
		{
			// Offered only while SearchNodePlayerConstraints.GetInitiative returns 0.
			var constraintInitiative = SearchNodePlayerConstraints.GetInitiative();
			if (constraintInitiative == 0) return true;
			
			return false;
		}
		
		public override ITaskDialogActionTrigger GetTaskTrigger()
		{
			// NECRON_FIRST passes 1, MECHANICUS_FIRST passes -1, and DEFAULT or any other value
			// passes 0. The passed sign is not the enum value: MECHANICUS_FIRST is 2 but passes
			// -1.
			switch (initiative)
			{
				case INITIATIVE.NECRON_FIRST:
					return new TaskEventActionRewardNecronInitiative(this, 1);
				case INITIATIVE.MECHANICUS_FIRST:
					return new TaskEventActionRewardNecronInitiative(this, -1);
				default:
					return new TaskEventActionRewardNecronInitiative(this, 0);
			}
		}
		
		public override DungeonEventDialogAction.TYPE GetActionType()
		{
			return TYPE.MALUS;
		}
		
		public override Sprite GetEventActionRewardIcon()
		{
			return AssetLibrary.Get<UIDungeonLibrary>().iconEventActionRewardInitiative;
		}

		public override string GetActionDescription()
		{
			return null;
		}

		public enum INITIATIVE
		{
			DEFAULT = 0,
			NECRON_FIRST = 1,
			MECHANICUS_FIRST = 2,
		}
	}
}
