using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.Utils;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Places a list of events on the map of a new expedition, each in a room at the distance from
	/// the start its constraints allow (any distance but the start and the farthest room by
	/// default). An event of one of the mission's objectives is placed with that objective. Fail
	/// tells whether an event found no room.
	/// </summary>
	public class TaskExploEventCustomEvents : Task, ITaskExploSetupEventObjective
	{
		private readonly List<DungeonEvent> dungeonEvents;

		private Map map;

		private Mission mission;

		private bool fail;

		public TaskExploEventCustomEvents(List<DungeonEvent> dungeonEvents)
		{
			this.dungeonEvents = dungeonEvents != null ? new List<DungeonEvent>(dungeonEvents) : new List<DungeonEvent>();
		}

		public void SetMap(Map map)
		{
			this.map = map;
		}

		public void SetMission(Mission mission)
		{
			this.mission = mission;
		}

		public bool Fail()
		{
			return fail;
		}

		public override IEnumerator Execute()
		{
			fail = false;

			if (map == null)
			{
				map = DungeonManager.map;
			}
			if (mission == null)
			{
				mission = DungeonManager.mission;
			}
			if (map == null)
			{
				fail = dungeonEvents.Count > 0;
				yield break;
			}

			int farthest = map.GetFarthestRoomPositionFromStart();
			foreach (DungeonEvent dungeonEvent in dungeonEvents)
			{
				if (dungeonEvent == null)
				{
					continue;
				}

				if (!Place(dungeonEvent, farthest))
				{
					fail = true;
				}
			}

			yield break;
		}

		private bool Place(DungeonEvent dungeonEvent, int farthest)
		{
			Objective objective = GetObjective(dungeonEvent);

			List<int> positions = dungeonEvent.GetRandomRoomPositions(farthest).ToList();
			positions.Shuffle();
			foreach (int position in positions)
			{
				List<RoomTile> rooms = map.GetRoomsAtPositionFromStart(position).ToList();
				rooms.Shuffle();
				foreach (RoomTile room in rooms)
				{
					if (room.AddEvent(dungeonEvent, objective))
					{
						return true;
					}
				}
			}

			// A map too small for the distances asked: any room that can hold the event will do.
			List<RoomTile> all = map.GetRoomTiles().Where(room => room != map.GetStartRoom()).ToList();
			all.Shuffle();
			foreach (RoomTile room in all)
			{
				if (room.AddEvent(dungeonEvent, objective))
				{
					return true;
				}
			}

			return false;
		}

		private Objective GetObjective(DungeonEvent dungeonEvent)
		{
			if (mission == null)
			{
				return null;
			}

			foreach (ObjectiveDungeon objective in mission.GetObjectives())
			{
				if (objective.GetEvents().Contains(dungeonEvent))
				{
					return objective;
				}
			}

			return null;
		}
	}
}
