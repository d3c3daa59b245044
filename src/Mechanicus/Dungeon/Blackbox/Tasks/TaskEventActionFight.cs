using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Starts the battle of the event's room, with the layout the action asks for or the room's
	/// own. The event stays the current one, with the actions to run once the fight is won, so
	/// the return from the battle (even through a saved game) goes on with them.
	/// </summary>
	public class TaskEventActionFight : Task, ITaskDialogActionTrigger
	{
		private readonly DungeonEventDialogActionFight action;

		private INodeDungeonEvent nodeDungeonEvent;

		private bool isVictoryAction;

		public TaskEventActionFight(DungeonEventDialogActionFight action)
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
			if (action == null)
			{
				yield break;
			}

			NodePlayer mechanicus = DungeonManager.GetMechanicus();

			DungeonManager.dungeonEvent = nodeDungeonEvent;
			DungeonManager.dungeonEventActionVictory = action.victoryActions != null && action.victoryActions.Count > 0
				? new List<DungeonEventDialogAction>(action.victoryActions)
				: null;

			AppendStep(new StepUIDungeonEventHide());
			yield return WaitUntilTimelineEmpty.Default;

			// A Heretek mission fights in its own room, with the layout the events chose.
			if (DungeonManager.mission != null && DungeonManager.mission.IsMissionDlcHeretek())
			{
				if (action.overrideTemplate && mechanicus != null)
				{
					mechanicus.data.dlcHeretekTemplate = action.template;
				}

				yield return Execute(new TaskDlcHeretekStartBattle());
				yield break;
			}

			RoomTile room = null;
			if (DungeonManager.map != null)
			{
				room = nodeDungeonEvent != null ? DungeonManager.map.GetRoom(nodeDungeonEvent.GetRoom()) : null;
				if (room == null && mechanicus != null)
				{
					room = DungeonManager.map.GetRoom(mechanicus.data.room);
				}
			}

			if (room == null || room.GetRoomData() == null)
			{
				yield break;
			}

			RoomTemplateData.TEMPLATE template = action.overrideTemplate ? action.template : room.GetTemplate();

			yield return Execute(new TaskExploLaunchBattle(DungeonManager.mission, room.GetRoomData(), template, mechanicus != null ? mechanicus.data.dlcHeretekStartPosition : AreaSpawnDataMb.START_POSITION.START_POSITION_1));
		}

		protected override string AddToStringInfo()
		{
			return "victory actions: " + (action != null && action.victoryActions != null ? action.victoryActions.Count : 0) + " victory: " + isVictoryAction;
		}
	}
}
