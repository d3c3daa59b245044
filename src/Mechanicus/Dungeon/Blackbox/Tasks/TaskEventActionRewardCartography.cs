/*
 * Reward task that sets the reveal flag on rooms of the map and refreshes how each shows its
 * event. The reveal value picks the rooms: none, all of them, or the neighbors of the squad's
 * room.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Reveals on the map what rooms hold: every room of the dungeon, or the rooms next to the one
	/// the squad stands in.
	/// </summary>
	public class TaskEventActionRewardCartography : TaskEventActionReward, ITaskInstant
	{
		private readonly DungeonEventDialogAction.ROOMTILE_REVEAL reveal;

		public TaskEventActionRewardCartography(DungeonEventDialogActionRewardCartography action, DungeonEventDialogAction.ROOMTILE_REVEAL reveal) : base(action)
		{
			this.reveal = reveal;
		}

		protected override IEnumerator Reward()
		{
			Map map = DungeonManager.map;
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (map == null || reveal == DungeonEventDialogAction.ROOMTILE_REVEAL.NONE)
			{
				yield break;
			}

			List<RoomTile> rooms = new List<RoomTile>();
			// ALL takes every room of the map; any other value past NONE takes only the neighbors
			// of the squad's room, and no room at all when the squad or its room cannot be found.
			if (reveal == DungeonEventDialogAction.ROOMTILE_REVEAL.ALL)
			{
				rooms.AddRange(map.GetRoomTiles());
			}
			else if (mechanicus != null)
			{
				RoomTile current = map.GetRoom(mechanicus.data.room);
				if (current != null)
				{
					rooms.AddRange(current.GetNeighbors());
				}
			}

			foreach (RoomTile room in rooms)
			{
				if (room == null || room.GetRoomTileData() == null)
				{
					continue;
				}

				// The flag goes on the room's data and RefreshEvent updates the room so its event
				// shows at once.
				room.GetRoomTileData().revealEvent = true;
				room.RefreshEvent();
			}

			// The reward step is queued even when no room could be revealed.
			AppendStep(new StepUIDungeonEventDialogAddRewardCartography(reveal));
		}
	}
}
