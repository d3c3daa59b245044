/*
 * Ends the current event of a Heretek mission and hands on to the next one. The end is recorded as
 * an action, the panel's hide steps are queued and the dungeon's current event and victory actions
 * are cleared; then the objectives are refreshed and every queued step plays before the next event
 * is triggered.
 */
using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Ends the current event of a Heretek mission and moves on to the next one; once every event
	/// has ended, the mission's battle starts.
	/// </summary>
	public class TaskEventActionFinishEventDlcHeretek : Task, ITaskDialogActionTrigger
	{
		private readonly DungeonEventDialogActionFinishEventDlcHeretek action;

		private INodeDungeonEvent nodeDungeonEvent;

		private bool isVictoryAction;

		public TaskEventActionFinishEventDlcHeretek(DungeonEventDialogActionFinishEventDlcHeretek action)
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
			if (nodeDungeonEvent != null)
			{
				// With no event node nothing is recorded as ended, yet the panel still closes and
				// the next event is triggered.
				AddAction(new ActionINodeDungeonEventEnd(nodeDungeonEvent));
			}

			AppendStep(new StepUIDungeonEventHide());
			AppendStep(new StepUIDungeonEventDialogCleanReward());

			DungeonManager.dungeonEvent = null;
			DungeonManager.dungeonEventActionVictory = null;

			yield return Execute(new TaskDungeonObjectivesRefresh(DungeonManager.mission));
			// Waiting here lets the panel close and the objective steps play before the next
			// event's steps are queued.
			yield return WaitUntilTimelineEmpty.Default;

			yield return Execute(new TaskDlcHeretekTriggerNextEvent());
		}

		protected override string AddToStringInfo()
		{
			return "action: " + action + " victory: " + isVictoryAction;
		}
	}
}
