/*
 * Defines a dialog bonus that carries only a RoomTemplateData template, and GetTaskTrigger hands
 * the whole object to a TaskEventActionRewardDlcHeretekChangeTemplate. Having no amount, it never
 * shows quality or multiplier. It is always rewardable and has no icon or description.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
	[System.Serializable]
	public class DungeonEventDialogActionRewardDlcHeretekChangeTemplate : DungeonEventDialogActionReward
	{
		public DungeonEventDialogActionRewardDlcHeretekChangeTemplate()
		{
		}

		/// <summary>
		/// Nothing in this class reads it; it travels inside the object given to the task.
		/// </summary>
		public RoomTemplateData.TEMPLATE template;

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
			return new TaskEventActionRewardDlcHeretekChangeTemplate(this);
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
