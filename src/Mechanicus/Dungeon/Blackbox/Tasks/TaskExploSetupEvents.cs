/*
 * Places mission events on a map that has already been generated. Execute picks a start room and
 * hands the primary objective and any custom events to their own setup tasks. It then adds random
 * fight and glyph events to rooms and puts an opened-door event on both sides of every connection.
 * A failure in the start room or objective stage sets the fail flag and ends Execute early.
 * Callers read Failed and GetStartRoom once Execute has finished.
 */
using ZenveVik.AssetLibrary;
using ZenveVik.Utils;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskExploSetupEvents : Task
	{
		private Mission mission;
		private Map map;
		/// <summary>
		/// Both counts feed the number of random fights computed in Execute.
		/// </summary>
		private readonly int additionalFights;
		private int extraFights;

		private RoomTile startRoom;
		private bool fail = false;

		public TaskExploSetupEvents(Mission mission, Map map, int additionalFights, int extraFights)
		{
			this.mission = mission;
			this.map = map;
			this.additionalFights = additionalFights;
			this.extraFights = extraFights;
		}

		public override IEnumerator Execute()
		{
			//START ROOM
			yield return FindStartRoom();
			if (fail) { yield break; }

			//OBJECTIVE
			yield return SetupObjectiveEvents(mission.primaryObjective);
			if (fail) { yield break; }

			//CUSTOM
			if (mission.customEvents != null && SaveManager.Get().dataArk.Settings.NarrativeEvent)
			{
				ITaskExploSetupEventObjective task = new TaskExploEventCustomEvents(mission.customEvents);
				task.SetMap(map);
				task.SetMission(mission);
				yield return Execute(task);
				if (fail) { yield break; }
			}

			//EXTRA FIGHTS NOT MISSION
			int addFight = additionalFights - mission.GetNbFights() + 1;
			// Mathf.Clamp returns 0 for any negative value, so this only floors addFight at zero:
			// 2 additional fights against a mission with 4 fights gives -1 and becomes 0, while 5
			// against 3 gives 3.
			addFight = Mathf.Clamp(addFight, 0, addFight);
			int nbFights = mission.minAutoFights + extraFights + addFight;
			if (DungeonManager.mission.limitExtraFight)
			{
				// The cap comes from DungeonManager.mission, not from the mission field.
				nbFights = Mathf.Clamp(nbFights, 0, DungeonManager.mission.extraFightMax);
			}
			// Sector boss and tutorial missions get no random fights.
			if (!mission.isSectorBoss && !mission.isTutorial && nbFights > 0)
			{
				for (int i = 0; i < nbFights; i++)
				{
					var roomTiles = map.GetRoomTiles().ToList();
					// The rooms are reshuffled for every placement, and the first room that
					// accepts the event takes it.
					roomTiles.Shuffle();
					if (roomTiles.Count == 0)
					{
						break;
					}
					var dungeonEvent = AssetLibrary.Get<MissionLibrary>().events.GetRandomFightEvent();

					bool setup = false;
					foreach (var room in roomTiles)
					{
						if (room.AddEvent(dungeonEvent))
						{
							setup = true;
							break;
						}
					}
					if (!setup)
					{
						// If no room accepts a fight, the remaining fights are dropped as well.
						break;
					}
				}
			}

			//EXTRA GLYPHS
			if (mission.minGlyphEvents > 0 && SaveManager.Get().dataArk.Settings.GlyphEvent)
			{
				var necronCountdown = SaveManager.Get().dataArk.story.GetClampedOverallNecronCountdown();
				for (int i = 0; i < mission.minGlyphEvents; i++)
				{
					var roomTiles = map.GetRoomTiles().ToList();
					roomTiles.Shuffle();
					if (roomTiles.Count == 0)
					{
						break;
					}

					var dungeonEvent = AssetLibrary.Get<MissionLibrary>().events.GetRandomGlyphEvent(necronCountdown);
					// The number of glyphs comes from the chosen event, and both picks use the
					// same clamped necron countdown.
					List<Glyph> glyphs = AssetLibrary.Get<MissionLibrary>().events.GetRandomGlyphs(dungeonEvent.nbGlyphs, necronCountdown);

					bool setup = false;
					foreach (var room in roomTiles)
					{
						if (room.AddEvent(dungeonEvent, glyphs: glyphs))
						{
							setup = true;
							break;
						}
					}

					if (!setup)
					{
						break;
					}
				}
			}

			var doorEvent = AssetLibrary.Get<MissionLibrary>().events.GetOpenedDoorEvent();
			var roomConnections = DungeonManager.map.GetRoomConnections();
			foreach (var roomConnection in roomConnections)
			{
				// Each connection gets the opened-door event once in each direction.
				roomConnection.AddDoorEvent(doorEvent, roomConnection.GetRoom1(), roomConnection.GetRoom2());
				roomConnection.AddDoorEvent(doorEvent, roomConnection.GetRoom2(), roomConnection.GetRoom1());
			}
		}

		private IEnumerator FindStartRoom()
		{
			var points = new List<Vector2>();
			foreach (var room in map.GetRoomTiles())
			{
				points.Add(room.GetPosition());
			}

			// The start room is the room farthest from the centroid of all room positions. For
			// example, rooms at (0,0), (2,0) and (10,0) give a centroid of (4,0) and distances of
			// 4, 2 and 6, so (10,0) is chosen; a tie keeps the first room found.
			var mid = points.FindCentroid();
			startRoom = null;
			float max = float.MinValue;
			foreach (var room in map.GetRoomTiles())
			{
				var dist = Vector2.Distance(mid, room.GetPosition());
				if (dist > max)
				{
					startRoom = room;
					max = dist;
				}
			}
			// Only a map with no rooms leaves startRoom null here.
			if (startRoom == null)
			{
				fail = true;
				yield break;
			}

			var eventStart = AssetLibrary.Get<MissionLibrary>().events.GetRandomStartEvent();
			// The room is registered as the map's start room only after it accepts a start event.
			if (!startRoom.AddEvent(eventStart))
			{
				fail = true;
				yield break;
			}

			map.SetStartRoom(startRoom);
		}

		private IEnumerator SetupObjectiveEvents(MissionObjective objective)
		{
			var task = objective.GetObjective().GetTaskEvent();
			if (task == null)
			{
				fail = true;
				yield break;
			}

			task.SetMap(map);
			task.SetMission(mission);
			yield return Execute(task);
			// The objective task's own failure is carried into the fail flag.
			if (task.Fail())
			{
				fail = true;
			}
		}

		private IEnumerator SetupLordFight()
		{
			var dungeonEvent = AssetLibrary.Get<MissionLibrary>().events.GetRandomLordFightEvent();
			// Candidate positions come from the event, based on the farthest room position from
			// the start. Positions are tried in random order, and the rooms at each position in
			// random order, until one room accepts the event.
			var sectors = dungeonEvent.GetRandomRoomPositions(map.GetFarthestRoomPositionFromStart()).ToList();
			sectors.Shuffle();
			if (sectors.Count == 0)
			{
				fail = true;
				yield break;
			}

			bool setup = false;
			foreach (var pos in sectors)
			{
				var roomsTile = map.GetRoomsAtPositionFromStart(pos).ToList();
				roomsTile.Shuffle();
				foreach (var room in roomsTile)
				{
					if (room.AddEvent(dungeonEvent))
					{
						setup = true;
						break;
					}
				}
				if (setup)
				{
					break;
				}
			}
			if (!setup)
			{
				fail = true;
			}
		}
		
		public RoomTile GetStartRoom()
		{
			return startRoom;
		}

		/// <summary>
		/// Meant to be read after Execute; true once any stage has set the fail flag.
		/// </summary>
		public bool Failed()
		{
			return fail;
		}
	}
}
