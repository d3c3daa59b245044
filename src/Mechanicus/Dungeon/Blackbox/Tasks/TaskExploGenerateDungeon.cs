using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.Config;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Builds the dungeon map of a new expedition from the mission seed, so one seed always gives
	/// the same dungeon:
	/// - rooms are grown one next to the other on the sites of the map library's pattern, joined
	///   by a road to the room they grew from, plus a few extra roads making loops;
	/// - each room gets its battle room: the rooms the mission's events ask for first, then rooms
	///   of the mission's sector sized after the room's shape;
	/// - the events of the mission are placed (TaskExploSetupEvents) and spawned, the doors on both
	///   ends of every road, then the floor is laid.
	/// A layout on which the events cannot all be placed is built again from the next seed.
	/// </summary>
	public class TaskExploGenerateDungeon : Task, ITaskInstant
	{
		/// <summary>
		/// Room count of a dungeon, before the mission's events ask for more.
		/// </summary>
		public const int MIN_ROOMS = 9;
		public const int MAX_ROOMS = 13;

		/// <summary>
		/// Rooms left free of events beyond those the mission needs.
		/// </summary>
		public const int FREE_ROOMS = 2;

		/// <summary>
		/// Chance, for two neighbour rooms not joined yet, to get a road making a loop.
		/// </summary>
		public const float LOOP_CHANCE = 0.2f;

		/// <summary>
		/// Cells left between two rooms for the road.
		/// </summary>
		public const int ROAD_LENGTH = 2;

		public const int MAX_ATTEMPTS = 10;

		private static readonly Vector2Int[] neighbours =
		{
			new Vector2Int(0, 1),
			new Vector2Int(1, 0),
			new Vector2Int(0, -1),
			new Vector2Int(-1, 0)
		};

		private readonly int seed;

		private bool fail;

		public TaskExploGenerateDungeon(int seed)
		{
			this.seed = seed;
		}

		public override IEnumerator Execute()
		{
			Mission mission = DungeonManager.mission;
			if (mission == null)
			{
				fail = true;
				yield break;
			}

			Random.State previousState = Random.state;

			for (int attempt = 0; attempt < MAX_ATTEMPTS; attempt++)
			{
				Random.InitState(unchecked(seed + attempt));

				if (DungeonManager.map != null)
				{
					DungeonManager.map.Clear();
				}
				DungeonManager.map = new Map(DungeonManager.mapContainer, new Bounds());

				GenerateLayout(DungeonManager.map, mission);

				TaskExploSetupEvents taskSetupEvents = new TaskExploSetupEvents(mission, DungeonManager.map, GameplayConfig.GetAdditionalFights(), GameplayConfig.GetExtraFight());
				yield return Execute(taskSetupEvents);

				fail = taskSetupEvents.Failed();
				if (!fail)
				{
					break;
				}
			}

			// The dungeon is drawn from the seed; what follows is random again.
			Random.state = previousState;

			if (fail)
			{
				yield break;
			}

			yield return SpawnEvents(DungeonManager.map);

			DungeonManager.map.GenerateFloor();
			foreach (RoomTile roomTile in DungeonManager.map.GetRoomTiles())
			{
				roomTile.RefreshEvent();
			}
		}

		#region Layout

		private class Site
		{
			public Vector2Int cell;
			public RoomTile roomTile;
			public readonly List<Site> linked = new List<Site>();
		}

		private void GenerateLayout(Map map, Mission mission)
		{
			MapLibrary mapLibrary = AssetLibrary.Get<MapLibrary>();
			List<DungeonEvent> missionEvents = GetMissionEvents(mission);

			int nbRooms = Mathf.Max(Random.Range(MIN_ROOMS, MAX_ROOMS + 1), GetNbRoomsNeeded(mission) + FREE_ROOMS);

			List<Site> sites = GrowSites(GetPatternCells(mapLibrary), nbRooms);
			AddLoops(sites);

			List<RoomShape> shapes = new List<RoomShape>();
			int extent = 1;
			foreach (Site site in sites)
			{
				RoomShape shape = GetRandomShape(mapLibrary);
				shapes.Add(shape);
				extent = Mathf.Max(extent, GetExtent(shape));
			}

			int spacing = extent + ROAD_LENGTH + 1;
			for (int i = 0; i < sites.Count; i++)
			{
				Vector2 basePosition = new Vector2(sites[i].cell.x * spacing, sites[i].cell.y * spacing);
				sites[i].roomTile = map.SetupRoom(basePosition, shapes[i]);
			}

			GenerateRooms(map, sites, missionEvents, mission);

			List<Site> done = new List<Site>();
			foreach (Site site in sites)
			{
				foreach (Site other in site.linked)
				{
					if (done.Contains(other))
					{
						continue;
					}

					RoomConnection connection = Connect(map, site, other);
					map.GenerateConnection(connection);
				}
				done.Add(site);
			}

			foreach (RoomTile roomTile in map.GetRoomTiles())
			{
				roomTile.GenerateDoors();
			}
		}

		/// <summary>
		/// The sites of the pattern, or a square of sites when the pattern has none.
		/// </summary>
		private static HashSet<Vector2Int> GetPatternCells(MapLibrary mapLibrary)
		{
			HashSet<Vector2Int> cells = new HashSet<Vector2Int>();
			bool[,] pattern = mapLibrary != null ? mapLibrary.pattern : null;
			if (pattern != null)
			{
				for (int x = 0; x < pattern.GetLength(0); x++)
				{
					for (int y = 0; y < pattern.GetLength(1); y++)
					{
						if (pattern[x, y])
						{
							cells.Add(new Vector2Int(x, y));
						}
					}
				}
			}

			if (cells.Count < MIN_ROOMS)
			{
				for (int x = 0; x < 6; x++)
				{
					for (int y = 0; y < 6; y++)
					{
						cells.Add(new Vector2Int(x, y));
					}
				}
			}

			return cells;
		}

		/// <summary>
		/// Grows the rooms one at a time from a random site: each new room takes a free site next
		/// to a room already placed and is joined to it, so every room can be reached.
		/// </summary>
		private static List<Site> GrowSites(HashSet<Vector2Int> cells, int nbRooms)
		{
			List<Vector2Int> available = cells.OrderBy(c => c.x).ThenBy(c => c.y).ToList();
			Dictionary<Vector2Int, Site> placed = new Dictionary<Vector2Int, Site>();
			List<Site> sites = new List<Site>();

			Site first = new Site { cell = available[Random.Range(0, available.Count)] };
			placed.Add(first.cell, first);
			sites.Add(first);

			while (sites.Count < nbRooms)
			{
				List<KeyValuePair<Site, Vector2Int>> frontier = new List<KeyValuePair<Site, Vector2Int>>();
				foreach (Site site in sites)
				{
					foreach (Vector2Int offset in neighbours)
					{
						Vector2Int cell = site.cell + offset;
						if (cells.Contains(cell) && !placed.ContainsKey(cell))
						{
							frontier.Add(new KeyValuePair<Site, Vector2Int>(site, cell));
						}
					}
				}

				if (frontier.Count == 0)
				{
					break;
				}

				KeyValuePair<Site, Vector2Int> chosen = frontier[Random.Range(0, frontier.Count)];
				Site grown = new Site { cell = chosen.Value };
				placed.Add(grown.cell, grown);
				sites.Add(grown);
				Link(chosen.Key, grown);
			}

			return sites;
		}

		private static void AddLoops(List<Site> sites)
		{
			foreach (Site site in sites)
			{
				foreach (Site other in sites)
				{
					if (other == site || site.linked.Contains(other) || (site.cell - other.cell).sqrMagnitude != 1)
					{
						continue;
					}

					// Each pair is drawn once, from its first site.
					if (sites.IndexOf(other) < sites.IndexOf(site))
					{
						continue;
					}

					if (Random.value < LOOP_CHANCE)
					{
						Link(site, other);
					}
				}
			}
		}

		private static void Link(Site site, Site other)
		{
			if (!site.linked.Contains(other))
			{
				site.linked.Add(other);
			}
			if (!other.linked.Contains(site))
			{
				other.linked.Add(site);
			}
		}

		private static RoomShape GetRandomShape(MapLibrary mapLibrary)
		{
			if (mapLibrary == null)
			{
				return null;
			}

			try
			{
				return mapLibrary.GetRandomRoomShape();
			}
			catch (System.ArgumentOutOfRangeException)
			{
				// The library has no room shape: the room covers its base cell only.
				return null;
			}
		}

		/// <summary>
		/// Width of the square holding the shape's cells.
		/// </summary>
		private static int GetExtent(RoomShape shape)
		{
			if (shape == null || shape.cells == null || shape.cells.Count == 0)
			{
				return 1;
			}

			float minX = shape.cells.Min(c => c.x);
			float maxX = shape.cells.Max(c => c.x);
			float minY = shape.cells.Min(c => c.y);
			float maxY = shape.cells.Max(c => c.y);
			return Mathf.RoundToInt(Mathf.Max(maxX - minX, maxY - minY)) + 1;
		}

		/// <summary>
		/// Joins the two neighbour rooms by the facing sides of their shapes, each road leaving a
		/// room from its cell nearest the other room.
		/// </summary>
		private static RoomConnection Connect(Map map, Site site, Site other)
		{
			Vector2Int delta = other.cell - site.cell;
			DungeonConfig.POSITION direction;
			if (delta.x > 0)
			{
				direction = DungeonConfig.POSITION.RIGHT;
			}
			else if (delta.x < 0)
			{
				direction = DungeonConfig.POSITION.LEFT;
			}
			else if (delta.y > 0)
			{
				direction = DungeonConfig.POSITION.TOP;
			}
			else
			{
				direction = DungeonConfig.POSITION.BOTTOM;
			}

			DungeonConfig.POSITION otherDirection = DungeonConfig.Invert(direction);
			Vector2 start = GetExitCell(site.roomTile, direction, GetCenter(other.roomTile));
			Vector2 end = GetExitCell(other.roomTile, otherDirection, start);
			return map.SetupConnection(start, direction, end, otherDirection);
		}

		/// <summary>
		/// The cell of the room furthest along the direction, the one nearest the target among
		/// those.
		/// </summary>
		private static Vector2 GetExitCell(RoomTile roomTile, DungeonConfig.POSITION direction, Vector2 target)
		{
			Vector2 axis = DungeonConfig.Add(Vector2.zero, direction);
			List<Vector2> cells = roomTile.GetCells().ToList();
			float best = cells.Max(c => Vector2.Dot(c, axis));
			return cells.Where(c => Mathf.Approximately(Vector2.Dot(c, axis), best))
				.OrderBy(c => Vector2.Distance(c, target))
				.ThenBy(c => c.x)
				.ThenBy(c => c.y)
				.First();
		}

		private static Vector2 GetCenter(RoomTile roomTile)
		{
			List<Vector2> cells = roomTile.GetCells().ToList();
			Vector2 center = Vector2.zero;
			foreach (Vector2 cell in cells)
			{
				center += cell;
			}
			return cells.Count > 0 ? center / cells.Count : roomTile.GetPosition();
		}

		#endregion

		#region Rooms

		/// <summary>
		/// The rooms asked for by the mission's events are given first, each to its own room, so
		/// the events always find one; the other rooms get a battle room of the sector sized after
		/// their shape.
		/// </summary>
		private static void GenerateRooms(Map map, List<Site> sites, List<DungeonEvent> missionEvents, Mission mission)
		{
			int awakening = GetOverallAwakening();
			List<Site> free = new List<Site>(sites);
			free.Shuffle();

			foreach (DungeonEvent dungeonEvent in missionEvents)
			{
				if (free.Count <= 1)
				{
					break;
				}

				if (dungeonEvent.constrainRoom && dungeonEvent.roomData != null)
				{
					Site site = free[free.Count - 1];
					free.RemoveAt(free.Count - 1);
					RoomTemplateData.TEMPLATE template = dungeonEvent.constrainTemplate ? dungeonEvent.roomDataTemplate : GetTemplate(dungeonEvent.roomData, awakening);
					map.GenerateRoom(site.roomTile, dungeonEvent.roomData, template, dungeonEvent.constrainRoomType ? dungeonEvent.roomType : dungeonEvent.roomData.type);
				}
				else if (dungeonEvent.constrainRoomType)
				{
					Site site = free[free.Count - 1];
					free.RemoveAt(free.Count - 1);
					GenerateRoom(map, site.roomTile, mission.tileset, dungeonEvent.roomType, awakening);
				}
			}

			foreach (Site site in free)
			{
				GenerateRoom(map, site.roomTile, mission.tileset, GetRoomType(site.roomTile), awakening);
			}
		}

		private static void GenerateRoom(Map map, RoomTile roomTile, Room.TILESET tileset, Room.TYPE type, int awakening)
		{
			RoomData roomData = GetRoomData(tileset, type, awakening);
			map.GenerateRoom(roomTile, roomData, GetTemplate(roomData, awakening), roomData != null ? roomData.type : type);
		}

		/// <summary>
		/// A room of the sector and size; another size of the sector when none has it.
		/// </summary>
		private static RoomData GetRoomData(Room.TILESET tileset, Room.TYPE type, int awakening)
		{
			DungeonLibrary dungeonLibrary = AssetLibrary.Get<DungeonLibrary>();
			if (dungeonLibrary == null)
			{
				return null;
			}

			List<RoomData> rooms = dungeonLibrary.GetAvailable(tileset, type, awakening);
			if (rooms == null || rooms.Count == 0)
			{
				foreach (Room.TYPE other in new[] { Room.TYPE.MEDIUM, Room.TYPE.SMALL, Room.TYPE.LARGE })
				{
					rooms = dungeonLibrary.GetAvailable(tileset, other, awakening);
					if (rooms != null && rooms.Count > 0)
					{
						break;
					}
				}
			}

			return rooms.GetRandom();
		}

		private static RoomTemplateData.TEMPLATE GetTemplate(RoomData roomData, int awakening)
		{
			if (roomData == null)
			{
				return RoomTemplateData.TEMPLATE.TEMPLATE_1;
			}

			List<RoomTemplateData> templates = roomData.GetAvailableTemplates(awakening).ToList();
			if (templates.Count == 0 && roomData.templates != null)
			{
				templates = roomData.templates.FindAll(t => t != null);
			}

			if (templates.Count == 0)
			{
				return RoomTemplateData.TEMPLATE.TEMPLATE_1;
			}

			return templates.GetRandom().template;
		}

		/// <summary>
		/// Small rooms hold one or two cells, medium ones up to five, large ones more.
		/// </summary>
		private static Room.TYPE GetRoomType(RoomTile roomTile)
		{
			int nbCells = roomTile.GetCells().Count();
			if (nbCells <= 2)
			{
				return Room.TYPE.SMALL;
			}
			if (nbCells <= 5)
			{
				return Room.TYPE.MEDIUM;
			}
			return Room.TYPE.LARGE;
		}

		private static int GetOverallAwakening()
		{
			if (SaveManager.Get() == null || SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.story == null)
			{
				return 0;
			}
			return SaveManager.Get().dataArk.story.GetClampedOverallNecronCountdown();
		}

		private static List<DungeonEvent> GetMissionEvents(Mission mission)
		{
			List<DungeonEvent> events = new List<DungeonEvent>();
			foreach (MissionObjective missionObjective in mission.GetMissionObjectives())
			{
				events.AddRange(missionObjective.GetEvents().Where(e => e != null));
			}
			if (mission.customEvents != null)
			{
				events.AddRange(mission.customEvents.Where(e => e != null));
			}
			return events;
		}

		/// <summary>
		/// Rooms the events of the mission take: the start, the objectives' and custom events, the
		/// fights and the glyph events.
		/// </summary>
		private static int GetNbRoomsNeeded(Mission mission)
		{
			return 1 + GetMissionEvents(mission).Count + mission.minAutoFights + GameplayConfig.GetExtraFight() + GameplayConfig.GetAdditionalFights() + mission.minGlyphEvents;
		}

		#endregion

		#region Events

		/// <summary>
		/// Spawns the events the rooms accepted, then the doors of every road.
		/// </summary>
		private IEnumerator SpawnEvents(Map map)
		{
			foreach (RoomTile roomTile in map.GetRoomTiles())
			{
				foreach (RoomTile.PendingEvent pending in roomTile.GetPendingEvents().ToList())
				{
					if (pending.dungeonEvent == null)
					{
						continue;
					}

					if (pending.dungeonEvent.type == DungeonEvent.TYPE.GLYPH)
					{
						yield return Execute(new TaskExploSpawnEventGlyph(map, pending.dungeonEvent, pending.glyphs, roomTile.GetPosition()));
					}
					else
					{
						yield return Execute(new TaskExploSpawnEventDefault(map, pending.dungeonEvent, roomTile.GetPosition()));
					}
				}
			}

			foreach (RoomConnection roomConnection in map.GetRoomConnections())
			{
				foreach (RoomConnection.DoorEvent doorEvent in roomConnection.GetDoorEvents().ToList())
				{
					yield return Execute(new TaskExploSpawnEventDoor(map, doorEvent.dungeonEvent, doorEvent.roomPosition, doorEvent.position, doorEvent.room1, doorEvent.room2));
				}
				roomConnection.ClearDoorEvents();
			}

			yield return new CustomWaitForNextFrame();
		}

		#endregion

		protected override string AddToStringInfo()
		{
			return "seed: " + seed;
		}
	}
}
