using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Goes through a door: the squad walks the road to the room on the other side of it, then
	/// that room's events run or the player gets the hand. The door stays, to be used again.
	/// </summary>
	public class TaskEventActionDoor : Task, ITaskDialogActionTrigger
	{
		private readonly DungeonEventDialogActionDoor action;

		private INodeDungeonEvent nodeDungeonEvent;

		private bool isVictoryAction;

		public TaskEventActionDoor(DungeonEventDialogActionDoor action)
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
				nodeDungeonEvent.EventDialog = null;
			}

			DungeonManager.dungeonEvent = null;
			DungeonManager.dungeonEventActionVictory = null;

			Map map = DungeonManager.map;
			INodeDungeonEventDoor door = nodeDungeonEvent as INodeDungeonEventDoor;
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (map != null && door != null && mechanicus != null)
			{
				// The door leads to whichever of its two rooms the squad is not in.
				Vector2 current = mechanicus.data.room;
				Vector2 target = door.GetRoom1() == current ? door.GetRoom2() : door.GetRoom1();
				if (target != current && map.GetRoom(target) != null)
				{
					yield return Execute(new TaskMapGoToRoom(map, target, false));
				}
			}

			yield return WaitUntilTimelineEmpty.Default;
			yield return Execute(new TaskExploRefreshIdle());
		}

		protected override string AddToStringInfo()
		{
			return "action: " + action + " victory: " + isVictoryAction;
		}
	}
}
