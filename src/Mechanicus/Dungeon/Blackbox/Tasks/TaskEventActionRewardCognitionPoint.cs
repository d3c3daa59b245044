/*
 * Reward task that adds or takes cognition points from the squad. Adding goes through a task;
 * taking is capped at what the squad holds and done through a spend action; both then list the
 * change in the dialog and update the cognition display.
 */
using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Gives the squad cognition points, or takes them (never more than it has).
	/// </summary>
	public class TaskEventActionRewardCognitionPoint : TaskEventActionReward, ITaskInstant
	{
		private readonly int value;

		private readonly TYPE type;

		public TaskEventActionRewardCognitionPoint(DungeonEventDialogActionRewardCognitionPoint action, int value, TYPE type) : base(action)
		{
			this.value = value;
			this.type = type;
		}

		protected override IEnumerator Reward()
		{
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus == null || value <= 0)
			{
				yield break;
			}

			if (type == TYPE.ADD)
			{
				yield return Execute(new TaskNodePlayerTacticalPointAdd(mechanicus, value));
			}
			else
			{
				// Taking 5 from a squad with 3 spends 3; with 0 held, no spend action is added.
				int spent = Mathf.Min(value, mechanicus.data.tacticalPoint);
				if (spent > 0)
				{
					AddAction(new ActionNodePlayerTacticalPointSpend(mechanicus, null, spent, false));
				}
			}

			// The dialog lists the asked value, not the amount actually taken.
			AppendStep(new StepUIDungeonEventDialogAddRewardCognition(value, type == TYPE.SUBSTRACT));
			AppendStep(new StepUICognitionPointsUpdate(mechanicus));
		}
	}
}
