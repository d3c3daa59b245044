using System;
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Config;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Road between two rooms of the dungeon map. It leaves the first room from the cell baseStart
	/// towards room1Direction and enters the second one at the cell baseEnd from room2Direction.
	/// Only those four values are saved; the rooms, the road cells and the road tiles are rebuilt by
	/// the map.
	/// </summary>
	[Serializable]
	public class RoomConnection
	{
		/// <summary>
		/// A door event waiting to be spawned on one side of the connection.
		/// </summary>
		public class DoorEvent
		{
			public DungeonEvent dungeonEvent;
			/// <summary>
			/// Room the door stands in.
			/// </summary>
			public Vector2 roomPosition;
			/// <summary>
			/// Map cell of the door.
			/// </summary>
			public Vector2 position;
			public Vector2 room1;
			public Vector2 room2;
		}

		[SerializeField] private Vector2 baseStart;
		[SerializeField] private DungeonConfig.POSITION room1Direction;
		[SerializeField] private Vector2 baseEnd;
		[SerializeField] private DungeonConfig.POSITION room2Direction;

		[NonSerialized] private RoomTile room1;
		[NonSerialized] private RoomTile room2;
		[NonSerialized] private List<Vector2> path;
		[NonSerialized] private List<RoadTile> roadTiles = new List<RoadTile>();
		[NonSerialized] private List<DoorEvent> doorEvents = new List<DoorEvent>();

		public RoomConnection()
		{
		}

		public RoomConnection(Vector2 baseStart, DungeonConfig.POSITION room1Direction, Vector2 baseEnd, DungeonConfig.POSITION room2Direction)
		{
			this.baseStart = baseStart;
			this.room1Direction = room1Direction;
			this.baseEnd = baseEnd;
			this.room2Direction = room2Direction;
		}

		public Vector2 GetBaseStart()
		{
			return this.baseStart;
		}

		public DungeonConfig.POSITION GetRoom1Direction()
		{
			return this.room1Direction;
		}

		public Vector2 GetBaseEnd()
		{
			return this.baseEnd;
		}

		public DungeonConfig.POSITION GetRoom2Direction()
		{
			return this.room2Direction;
		}

		/// <summary>
		/// Links the connection to its rooms, and the rooms to it.
		/// </summary>
		public void SetRooms(RoomTile room1, RoomTile room2)
		{
			this.room1 = room1;
			this.room2 = room2;
			if (room1 != null)
			{
				room1.AddConnection(this);
			}
			if (room2 != null)
			{
				room2.AddConnection(this);
			}
		}

		public RoomTile GetRoom1()
		{
			return this.room1;
		}

		public RoomTile GetRoom2()
		{
			return this.room2;
		}

		/// <summary>
		/// The room at the other end from the given one, or null when the room is not one of the
		/// two.
		/// </summary>
		public RoomTile GetOther(RoomTile room)
		{
			if (room == null)
			{
				return null;
			}
			if (room == this.room1)
			{
				return this.room2;
			}
			if (room == this.room2)
			{
				return this.room1;
			}
			return null;
		}

		public bool Connects(RoomTile room)
		{
			return room != null && (room == this.room1 || room == this.room2);
		}

		/// <summary>
		/// Map cells from the room given to the other one: the exit cell of that room, the road
		/// cells, then the entry cell of the other room.
		/// </summary>
		public IEnumerable<Vector2> GetPath(RoomTile from)
		{
			List<Vector2> cells = GetPath();
			if (from != null && from == this.room2)
			{
				for (int i = cells.Count - 1; i >= 0; i--)
				{
					yield return cells[i];
				}
				yield break;
			}

			foreach (Vector2 cell in cells)
			{
				yield return cell;
			}
		}

		/// <summary>
		/// Road cells only, from room1 to room2: out of room1 along room1Direction, then straight
		/// on to the cell in front of room2's entry, turning once when the two are not aligned.
		/// </summary>
		public List<Vector2> GetRoadCells()
		{
			List<Vector2> road = new List<Vector2>();
			Vector2 from = DungeonConfig.Add(this.baseStart, this.room1Direction);
			Vector2 to = DungeonConfig.Add(this.baseEnd, this.room2Direction);

			Vector2 current = from;
			road.Add(current);
			bool horizontalFirst = this.room1Direction == DungeonConfig.POSITION.LEFT || this.room1Direction == DungeonConfig.POSITION.RIGHT;
			for (int pass = 0; pass < 2; pass++)
			{
				bool horizontal = pass == 0 ? horizontalFirst : !horizontalFirst;
				// Cells are whole numbers; a gap under half a cell counts as reached.
				while (horizontal ? Mathf.Abs(to.x - current.x) >= 0.5f : Mathf.Abs(to.y - current.y) >= 0.5f)
				{
					if (horizontal)
					{
						current.x += Mathf.Sign(to.x - current.x);
					}
					else
					{
						current.y += Mathf.Sign(to.y - current.y);
					}
					road.Add(current);
				}
			}
			return road;
		}

		private List<Vector2> GetPath()
		{
			if (this.path == null)
			{
				this.path = new List<Vector2>();
				this.path.Add(this.baseStart);
				foreach (Vector2 cell in GetRoadCells())
				{
					if (cell != this.baseStart && cell != this.baseEnd)
					{
						this.path.Add(cell);
					}
				}
				this.path.Add(this.baseEnd);
			}
			return this.path;
		}

		public void AddRoadTile(RoadTile roadTile)
		{
			if (this.roadTiles == null)
			{
				this.roadTiles = new List<RoadTile>();
			}
			this.roadTiles.Add(roadTile);
		}

		/// <summary>
		/// The road tiles in order, from the given room to the other one.
		/// </summary>
		public IEnumerable<RoadTile> GetRoadTiles(RoomTile from)
		{
			if (this.roadTiles == null)
			{
				yield break;
			}

			if (from != null && from == this.room2)
			{
				for (int i = this.roadTiles.Count - 1; i >= 0; i--)
				{
					yield return this.roadTiles[i];
				}
				yield break;
			}

			foreach (RoadTile roadTile in this.roadTiles)
			{
				yield return roadTile;
			}
		}

		/// <summary>
		/// Places a door event in the room "from", on the cell where the road leaves it towards the
		/// room "to". It waits in GetDoorEvents until it is spawned on the map.
		/// </summary>
		public void AddDoorEvent(DungeonEvent doorEvent, RoomTile from, RoomTile to)
		{
			if (doorEvent == null || from == null || to == null || !Connects(from) || !Connects(to))
			{
				return;
			}

			if (this.doorEvents == null)
			{
				this.doorEvents = new List<DoorEvent>();
			}
			this.doorEvents.Add(new DoorEvent
			{
				dungeonEvent = doorEvent,
				roomPosition = from.GetPosition(),
				position = from == this.room1 ? this.baseStart : this.baseEnd,
				room1 = from.GetPosition(),
				room2 = to.GetPosition()
			});
		}

		public IEnumerable<DoorEvent> GetDoorEvents()
		{
			if (this.doorEvents == null)
			{
				yield break;
			}
			foreach (DoorEvent doorEvent in this.doorEvents)
			{
				yield return doorEvent;
			}
		}

		/// <summary>
		/// Forgets the door events once they are spawned.
		/// </summary>
		public void ClearDoorEvents()
		{
			if (this.doorEvents != null)
			{
				this.doorEvents.Clear();
			}
		}
	}
}
