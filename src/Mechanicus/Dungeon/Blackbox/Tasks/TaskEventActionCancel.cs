/*
 * Closes a dungeon event without ending it, as the task run when a cancel action of an event
 * dialog is chosen. Execute queues the steps that hide the event panel and clear its listed
 * rewards, clears the event's current dialog and the dungeon's current event and victory actions,
 * waits for those steps to play, then hands control on: to the next event in a Heretek mission,
 * otherwise back to idle exploration.
 */
using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Leaves an event without ending it: the panel closes, the event can be opened again later
	/// from its first dialog, and the player gets the hand back.
	/// </summary>
	public class TaskEventActionCancel : Task, ITaskDialogActionTrigger
	{
		private readonly DungeonEventDialogActionCancel action;

		private INodeDungeonEvent nodeDungeonEvent;

		private bool isVictoryAction;

		public TaskEventActionCancel(DungeonEventDialogActionCancel action)
		{
			this.action = action;
		}

		public void SetINodeDungeonEvent(INodeDungeonEvent nodeDungeonEvent)
		{
			this.nodeDungeonEvent = nodeDungeonEvent;
		}

		public void SetIsVictoryAction(bool isVictoryAction)
		{
			this.isVictoryAction = isVictoryAction;
		}

		public override IEnumerator Execute()
		{
			AppendStep(new StepUIDungeonEventHide());
			AppendStep(new StepUIDungeonEventDialogCleanReward());

			if (nodeDungeonEvent != null)
			{
				// Clearing the dialog is what lets the event start again from its first dialog.
				nodeDungeonEvent.EventDialog = null;
			}

			DungeonManager.dungeonEvent = null;
			DungeonManager.dungeonEventActionVictory = null;

			// The wait lets the queued hide steps finish before the next task takes the hand.
			yield return WaitUntilTimelineEmpty.Default;

			if (DungeonManager.mission != null && DungeonManager.mission.IsMissionDlcHeretek())
			{
				yield return Execute(new TaskDlcHeretekTriggerNextEvent());
				yield break;
			}

			yield return Execute(new TaskExploRefreshIdle());
		}

		protected override string AddToStringInfo()
		{
			return "action: " + action + " victory: " + isVictoryAction;
		}
	}
}
