/*
 * Reward task that stores the squad's start position for the Heretek battle in its player data,
 * where the fight tasks read it, and lists the update in the dialog.
 */
using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Decides where the squad starts the battle of the Heretek mission.
	/// </summary>
	public class TaskEventActionRewardDlcHeretekChangePosition : TaskEventActionReward, ITaskInstant
	{
		/// <summary>
		/// The action is kept under its own type as well, since the base holds it only as a reward
		/// action and the position is read from it.
		/// </summary>
		private readonly DungeonEventDialogActionRewardDlcHeretekChangePosition positionAction;

		public TaskEventActionRewardDlcHeretekChangePosition(DungeonEventDialogActionRewardDlcHeretekChangePosition action) : base(action)
		{
			this.positionAction = action;
		}

		protected override IEnumerator Reward()
		{
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus == null || positionAction == null)
			{
				yield break;
			}

			mechanicus.data.dlcHeretekStartPosition = positionAction.position;
			AppendStep(new StepUIDungeonEventDialogAddRewardPositionUpdate());
		}
	}
}
