using System.Collections.Generic;
using System.Linq;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.BFS;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Input;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// One room of the dungeon map: the cells of its shape, the roads leaving it and the events
	/// placed in it. Its state is a RoomTileData, which the save stores as it is. Events are first
	/// accepted with AddEvent, then spawned by the map and registered with AddNodeEvent.
	/// </summary>
	public class RoomTile : MonoBehaviour, IBFSNode<RoomTile>
	{
		/// <summary>
		/// An event accepted by the room and not spawned yet.
		/// </summary>
		public class PendingEvent
		{
			public DungeonEvent dungeonEvent;
			public Objective objective;
			public List<Glyph> glyphs;
		}

		[SerializeField] private RoomTileData data = new RoomTileData();

		private Map map;
		private readonly List<RoomConnection> connections = new List<RoomConnection>();
		private readonly List<INodeDungeonEvent> nodeEvents = new List<INodeDungeonEvent>();
		private readonly List<INodeDungeonEventDoor> nodeEventsDoor = new List<INodeDungeonEventDoor>();
		private readonly List<PendingEvent> pendingEvents = new List<PendingEvent>();
		private readonly Dictionary<Vector2, object> occupiedCells = new Dictionary<Vector2, object>();
		private readonly List<DungeonConfig.POSITION> doors = new List<DungeonConfig.POSITION>();
		private GameObject icon;

		private bool visited;
		private bool current;
		private bool hovered;

		#region Setup
		/// <summary>
		/// Called by the map when the room is placed: the room is known by its base cell.
		/// </summary>
		public void Setup(Map map, Vector2 basePosition, RoomShape roomShape)
		{
			this.map = map;
			this.data.basePosition = basePosition;
			this.data.position = basePosition;
			this.data.roomShape = roomShape;
		}

		/// <summary>
		/// Gives the room the battle it leads to.
		/// </summary>
		public void Generate(RoomData roomData, RoomTemplateData.TEMPLATE template, Room.TYPE roomType)
		{
			this.data.roomData = roomData;
			this.data.template = template;
			this.data.roomType = roomType;
		}

		/// <summary>
		/// Takes the saved state. The saved events are not kept here: the map spawns them again
		/// and registers them, after which GetRoomTileData lists them anew.
		/// </summary>
		public void SetData(RoomTileData roomTileData)
		{
			if (roomTileData == null)
			{
				return;
			}

			this.data.basePosition = roomTileData.basePosition;
			this.data.position = roomTileData.position;
			this.data.roomShape = roomTileData.roomShape;
			this.data.roomData = roomTileData.roomData;
			this.data.template = roomTileData.template;
			this.data.roomType = roomTileData.roomType;
			this.data.revealEvent = roomTileData.revealEvent;
		}

		/// <summary>
		/// The live state, with the spawned events listed as they are now.
		/// </summary>
		public RoomTileData GetRoomTileData()
		{
			this.data.savedNodeEvent = new List<RoomTileData.SavedNodeEvent>();
			foreach (INodeDungeonEvent nodeEvent in this.nodeEvents)
			{
				if (IsDestroyed(nodeEvent))
				{
					continue;
				}
				this.data.savedNodeEvent.Add(new RoomTileData.SavedNodeEvent(nodeEvent.GetDungeonEvent(), nodeEvent.GetGameObject().transform.position, nodeEvent.Data));
			}

			this.data.savedNodeEventsDoor = new List<RoomTileData.SavedNodeEvent>();
			foreach (INodeDungeonEventDoor nodeEvent in this.nodeEventsDoor)
			{
				if (IsDestroyed(nodeEvent))
				{
					continue;
				}
				this.data.savedNodeEventsDoor.Add(new RoomTileData.SavedNodeEvent(nodeEvent.GetDungeonEvent(), nodeEvent.GetGameObject().transform.position, nodeEvent.Data));
			}

			return this.data;
		}

		public Vector2 GetPosition()
		{
			return this.data.position;
		}

		public RoomData GetRoomData()
		{
			return this.data.roomData;
		}

		public RoomTemplateData.TEMPLATE GetTemplate()
		{
			return this.data.template;
		}

		/// <summary>
		/// Map cells covered by the room shape; a room without shape covers its base cell.
		/// </summary>
		public IEnumerable<Vector2> GetCells()
		{
			if (this.data.roomShape == null || this.data.roomShape.cells == null || this.data.roomShape.cells.Count == 0)
			{
				yield return this.data.basePosition;
				yield break;
			}

			foreach (Vector2 cell in this.data.roomShape.cells)
			{
				yield return this.data.basePosition + cell;
			}
		}
		#endregion

		#region Connections
		public void AddConnection(RoomConnection connection)
		{
			if (connection != null && !this.connections.Contains(connection))
			{
				this.connections.Add(connection);
			}
		}

		public IEnumerable<RoomConnection> GetConnections()
		{
			return this.connections;
		}

		/// <summary>
		/// Rooms reached by one road from this one.
		/// </summary>
		public IEnumerable<RoomTile> GetNeighbors()
		{
			foreach (RoomConnection connection in this.connections)
			{
				RoomTile other = connection.GetOther(this);
				if (other != null)
				{
					yield return other;
				}
			}
		}

		/// <summary>
		/// Opens the walls of the room where its roads leave it.
		/// </summary>
		public void GenerateDoors()
		{
			this.doors.Clear();
			foreach (RoomConnection connection in this.connections)
			{
				DungeonConfig.POSITION direction = connection.GetRoom1() == this ? connection.GetRoom1Direction() : connection.GetRoom2Direction();
				if (!this.doors.Contains(direction))
				{
					this.doors.Add(direction);
				}
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Accepts the event when the room meets its constraints (battle room, template, room type)
		/// and holds no other event; it is spawned later by the map. Door events do not take the
		/// room.
		/// </summary>
		public bool AddEvent(DungeonEvent dungeonEvent, Objective objective = null, IEnumerable<Glyph> glyphs = null)
		{
			if (dungeonEvent == null || !CanHold(dungeonEvent))
			{
				return false;
			}

			this.pendingEvents.Add(new PendingEvent
			{
				dungeonEvent = dungeonEvent,
				objective = objective,
				glyphs = glyphs == null ? new List<Glyph>() : glyphs.ToList()
			});
			return true;
		}

		public bool CanHold(DungeonEvent dungeonEvent)
		{
			if (dungeonEvent == null)
			{
				return false;
			}

			if (dungeonEvent.type != DungeonEvent.TYPE.DOOR && HasEvent())
			{
				return false;
			}

			if (dungeonEvent.constrainRoom)
			{
				if (dungeonEvent.roomData != this.data.roomData)
				{
					return false;
				}
				if (dungeonEvent.constrainTemplate && dungeonEvent.roomDataTemplate != this.data.template)
				{
					return false;
				}
			}

			if (dungeonEvent.constrainRoomType && dungeonEvent.roomType != this.data.roomType)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Whether an event other than a door is placed in the room, spawned or not.
		/// </summary>
		public bool HasEvent()
		{
			if (this.pendingEvents.Any(e => e.dungeonEvent.type != DungeonEvent.TYPE.DOOR))
			{
				return true;
			}
			return this.nodeEvents.Any(e => !IsDestroyed(e));
		}

		public IEnumerable<PendingEvent> GetPendingEvents()
		{
			return this.pendingEvents;
		}

		/// <summary>
		/// Takes the pending entry of the event out of the list, when there is one.
		/// </summary>
		public PendingEvent TakePendingEvent(DungeonEvent dungeonEvent)
		{
			PendingEvent pending = this.pendingEvents.Find(e => e.dungeonEvent == dungeonEvent);
			if (pending != null)
			{
				this.pendingEvents.Remove(pending);
			}
			return pending;
		}

		public void AddNodeEvent(INodeDungeonEvent nodeEvent)
		{
			if (nodeEvent != null && !this.nodeEvents.Contains(nodeEvent))
			{
				this.nodeEvents.Add(nodeEvent);
			}
		}

		public void AddNodeEventDoor(INodeDungeonEventDoor nodeEvent)
		{
			if (nodeEvent != null && !this.nodeEventsDoor.Contains(nodeEvent))
			{
				this.nodeEventsDoor.Add(nodeEvent);
			}
		}

		public IEnumerable<INodeDungeonEvent> GetNodeEvents()
		{
			return this.nodeEvents.Where(e => !IsDestroyed(e)).ToList();
		}

		public IEnumerable<INodeDungeonEventDoor> GetNodeEventsDoor()
		{
			return this.nodeEventsDoor.Where(e => !IsDestroyed(e)).ToList();
		}

		/// <summary>
		/// Whether a fight of the room is still to be fought.
		/// </summary>
		public bool IsFight()
		{
			foreach (INodeDungeonEvent nodeEvent in GetNodeEvents())
			{
				DungeonEvent dungeonEvent = nodeEvent.GetDungeonEvent();
				if (!nodeEvent.IsEnded && dungeonEvent != null && dungeonEvent.type == DungeonEvent.TYPE.FIGHT)
				{
					return true;
				}
			}
			return false;
		}

		public void ReserveCell(Vector2 cell, object owner)
		{
			this.occupiedCells[cell] = owner;
		}

		public Vector2? GetFreeCell()
		{
			List<Vector2> cells = GetCells().ToList();
			if (cells.Count == 0)
			{
				return null;
			}

			Vector2 middle = Vector2.zero;
			foreach (Vector2 cell in cells)
			{
				middle += cell;
			}
			middle /= cells.Count;

			foreach (Vector2 cell in cells.OrderBy(c => Vector2.Distance(c, middle)))
			{
				if (!this.occupiedCells.ContainsKey(cell))
				{
					return cell;
				}
			}
			return null;
		}

		/// <summary>
		/// Shows on the map what the room holds, once it was visited or its events are revealed.
		/// </summary>
		public void RefreshEvent()
		{
			if (this.icon != null)
			{
				Destroy(this.icon);
				this.icon = null;
			}

			if (!this.visited && !this.data.revealEvent)
			{
				return;
			}

			INodeDungeonEvent nodeEvent = GetNodeEvents().FirstOrDefault(e => !e.IsEnded && e.GetDungeonEvent() != null && e.GetDungeonEvent().type != DungeonEvent.TYPE.DOOR);
			if (nodeEvent == null)
			{
				return;
			}

			GameObject prefab = GetIcon(nodeEvent);
			if (prefab != null)
			{
				this.icon = Instantiate(prefab, base.transform);
				this.icon.transform.localPosition = Vector3.zero;
			}
		}

		private static GameObject GetIcon(INodeDungeonEvent nodeEvent)
		{
			ExplorationLibrary library = AssetLibrary.Get<ExplorationLibrary>();
			if (library == null)
			{
				return null;
			}

			if (nodeEvent.GetObjective() != null)
			{
				return library.roomIcoObjective;
			}

			switch (nodeEvent.GetDungeonEvent().type)
			{
				case DungeonEvent.TYPE.FIGHT:
					return library.roomIcoFight;
				case DungeonEvent.TYPE.GLYPH:
					return library.roomIcoGlyph;
				default:
					return library.roomIcoMystery;
			}
		}
		#endregion

		#region States
		/// <summary>
		/// The squad can go to the room from the room it stands in, along one road.
		/// </summary>
		public bool CanInteract()
		{
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus == null)
			{
				return false;
			}

			Vector2 currentRoom = mechanicus.data.room;
			if (GetPosition() == currentRoom)
			{
				return false;
			}

			return GetNeighbors().Any(room => room.GetPosition() == currentRoom);
		}

		public void Show(bool instant = false)
		{
			base.gameObject.SetActive(true);
		}

		public void Hide()
		{
			this.hovered = false;
		}

		public void Visit()
		{
			this.visited = true;
		}

		public bool IsVisited()
		{
			return this.visited;
		}

		/// <summary>
		/// Marks the room as the one the squad stands in; the map keeps a single current room.
		/// </summary>
		public void SetCurrent()
		{
			if (this.map != null)
			{
				foreach (RoomTile room in this.map.GetRoomTiles())
				{
					if (room != this)
					{
						room.current = false;
					}
				}
			}
			this.current = true;
			Visit();
		}

		public void OnRoomEnter()
		{
			this.hovered = true;
		}

		public void OnRoomExit()
		{
			this.hovered = false;
		}

		/// <summary>
		/// The gamepad's room move: the squad takes the door of its room that leads here, as a click
		/// on that door does. A room it cannot reach is left alone.
		/// </summary>
		public void OnRoomSelected()
		{
			if (!CanInteract())
			{
				return;
			}

			RoomTile current = this.map.GetRoom(DungeonManager.GetMechanicus().data.room);
			INodeDungeonEventDoor door = current.GetNodeEventsDoor().FirstOrDefault(d => d.GetRoom1() == GetPosition() || d.GetRoom2() == GetPosition());
			if (door != null)
			{
				InputEvents.OnEventTriggered.Dispatch(door);
			}
		}
		#endregion

		#region BFS
		Vector3 IBFSNode<RoomTile>.GetPosition()
		{
			return new Vector3(this.data.position.x, 0f, this.data.position.y);
		}

		HashSet<RoomTile> IBFSNode<RoomTile>.GetBFSConnectedNodes()
		{
			return new HashSet<RoomTile>(GetNeighbors());
		}
		#endregion

		private static bool IsDestroyed(INodeDungeonEvent nodeEvent)
		{
			if (ReferenceEquals(nodeEvent, null))
			{
				return true;
			}
			Object unityObject = nodeEvent as Object;
			return !ReferenceEquals(unityObject, null) && unityObject == null;
		}
	}
}
