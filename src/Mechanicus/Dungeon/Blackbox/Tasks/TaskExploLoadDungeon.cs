/*
 * Rebuilds the dungeon map from the saved dungeon data instead of generating a new one. Execute
 * waits for the timeline to empty, creates the map, and builds each saved room and connection. It
 * then hands over in order to Execute1 for doors and the start room, Execute2 for saved room and
 * door events, and Execute3 for the victory action, floor and event refresh. Each stage uses what
 * the previous one built, so the chain order matters.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using System.Collections;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskExploLoadDungeon : Task
	{
		public TaskExploLoadDungeon() { }

		public override IEnumerator Execute()
		{
			// Nothing is built until the timeline has no pending work.
			yield return WaitUntilTimelineEmpty.Default;

			//MAP
			DungeonManager.map = new Map(DungeonManager.mapContainer, SaveManager.Get().dataDungeon.map.bounds);

			//ROOM
			foreach (var roomTileData in SaveManager.Get().dataDungeon.map.rooms)
			{
				var roomTile = DungeonManager.map.SetupRoom(roomTileData.basePosition, roomTileData.roomShape);
				DungeonManager.map.GenerateRoom(roomTile, roomTileData.roomData, roomTileData.template, roomTileData.roomType);
				// Saved room state is applied only after the room has been generated.
				roomTile.SetData(roomTileData);
			}

			//CONNECTION
			foreach (var roomConnectionData in SaveManager.Get().dataDungeon.map.roomConnections)
			{
				var roomConnection = DungeonManager.map.SetupConnection(roomConnectionData.GetBaseStart(), roomConnectionData.GetRoom1Direction(), roomConnectionData.GetBaseEnd(), roomConnectionData.GetRoom2Direction());
				DungeonManager.map.GenerateConnection(roomConnection);
			}

			yield return Execute1();
		}

		private IEnumerator Execute1()
		{
			//DOORS
			foreach (var room in DungeonManager.map.GetRoomTiles())
			{
				// Doors are generated only once every saved room and connection exists.
				room.GenerateDoors();
			}

			//START
			var startRoom = DungeonManager.map.GetRoom(SaveManager.Get().dataDungeon.map.startRoom.position);
			// If no room sits at the saved start position, the start room is not set here.
			if (startRoom != null)
			{
				DungeonManager.map.SetStartRoom(startRoom);
			}

			yield return Execute2();
		}

		private IEnumerator Execute2()
		{
			//EVENTS
			foreach (var roomTileData in SaveManager.Get().dataDungeon.map.rooms)
			{
				foreach (var savedEvent in roomTileData.savedNodeEvent)
				{
					var go = DungeonManager.map.SpawnEvent(savedEvent.dungeonEvent, savedEvent.worldPosition);
					var nodeEvent = go.GetComponent<INodeDungeonEvent>();
					nodeEvent.Data = savedEvent.eventData;
					DungeonManager.map.GetRoom(nodeEvent.GetRoom()).AddNodeEvent(nodeEvent);
					// The event whose data equals the saved current event data becomes
					// DungeonManager.dungeonEvent again.
					if (SaveManager.Get().dataDungeon.state.dungeonEventData == savedEvent.eventData)
					{
						DungeonManager.dungeonEvent = nodeEvent;
					}

					yield return Execute(new TaskObjectInitialize(go));
				}

				foreach (var savedEvent in roomTileData.savedNodeEventsDoor)
				{
					var go = DungeonManager.map.SpawnEvent(savedEvent.dungeonEvent, savedEvent.worldPosition);
					var nodeEvent = go.GetComponent<INodeDungeonEventDoor>();
					nodeEvent.Data = savedEvent.eventData;
					DungeonManager.map.GetRoom(nodeEvent.GetRoom()).AddNodeEventDoor(nodeEvent);
					yield return Execute(new TaskObjectInitialize(go));
				}
			}

			yield return Execute3();
		}

		private IEnumerator Execute3()
		{
			DungeonManager.dungeonEventActionVictory = SaveManager.Get().dataDungeon.state.dungeonEventActionVictory;
			DungeonManager.map.GenerateFloor();

			var roomTiles = DungeonManager.map.GetRoomTiles();
			foreach (var roomTile in roomTiles)
			{
				// Each room refreshes its events after the floor is generated and all saved events
				// are back in place.
				roomTile.RefreshEvent();
			}

			yield break;
		}
	}
}
