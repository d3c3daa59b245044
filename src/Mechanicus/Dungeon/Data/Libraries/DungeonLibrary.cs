/*
 * Loads every RoomData under the Resources "Rooms" path and indexes it by tileset and then by room
 * type, through one DungeonLibraryTileset per tileset. GetAvailable filters one bucket down to
 * rooms that have a template usable at the given awakening, and otherwise returns the whole
 * bucket. The library also holds the player list, unit order and ragdoll configs, and a default
 * random spawn config.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.RandomSpawns;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Utils;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Libraries
{
	[ScriptExecutionAttribute(-9999)]
	public class DungeonLibrary : AssetLibrary
	{
		#region PUBLIC
		[AssetList(Path = "/Data/Players", AutoPopulate = true)]
		public List<Player> players;
		public NecronUnitOrderConfig unitOrder;
		public RagdollConfig ragdollConfig;

		#region METHODS

		[ShowInInspector]
		private RoomData[] roomsData;
		private Dictionary<Room.TILESET, DungeonLibraryTileset> tilesets = new Dictionary<Room.TILESET, DungeonLibraryTileset>();
		[SerializeField] private RandomSpawnConfig defaultRandomSpawnConfig;

		protected override void Initialize()
		{
			base.Initialize();

			// Room lookups depend on the tileset index that LoadRooms fills here.
			LoadRooms();
		}

		[CanBeNull]
		private List<RoomData> Get(Room.TILESET tileset, Room.TYPE type)
		{
			// Loads lazily if a lookup arrives before Initialize has run.
			if (this.roomsData == null)
			{
				this.LoadRooms();
			}

			// An unknown tileset leaves the out value null, so the caller gets null rather than an
			// exception.
			this.tilesets.TryGetValue(tileset, out var tileset2);
			if (tileset2 == null)
				return null;

			return tileset2.Get(type);
		}

		[CanBeNull]
		public List<RoomData> GetAvailable(Room.TILESET tileset, Room.TYPE type, int overallAwakening)
		{
			List<RoomData> list = this.Get(tileset, type);
			if (list == null)
				return null;

			List<RoomData> available = list.FindAll((RoomData t) =>
			{
				// Keeps a room only if at least one of its templates is available at this
				// awakening.
				if (!t.GetAvailableTemplates(overallAwakening).Any())
					return false;

				return true;
			});

			if (available.Count > 0)
				return available;

			// Rooms where at least one template is available for this awakening
			available = list.FindAll((RoomData t) =>
			{
				if (!t.GetAvailableTemplates(overallAwakening).Any())
					return false;

				return true;
			});

			if (available.Count > 0)
				return available;

			// When no room qualifies, the full bucket is returned so that callers still get rooms.
			return list;
		}

		private void LoadRooms()
		{
			this.roomsData = Resources.LoadAll<RoomData>("Rooms");
			foreach (RoomData roomData in this.roomsData)
			{
				// Build dictionary by tileset
				if (!this.tilesets.ContainsKey(roomData.tileset))
				{
					this.tilesets.Add(roomData.tileset, new DungeonLibraryTileset());
				}

				// Bucket by type
				this.tilesets[roomData.tileset].Add(roomData);
			}
		}
		public RandomSpawnConfig GetDefaultSpawnConfig()
		{
			return defaultRandomSpawnConfig;
		}

		#endregion

		#endregion
	}

	/// <summary>
	/// One tileset's rooms, grouped by room type in load order.
	/// </summary>
	public class DungeonLibraryTileset
	{
		private Dictionary<Room.TYPE, List<RoomData>> roomsByType = new Dictionary<Room.TYPE, List<RoomData>>();

		[CanBeNull]
		public List<RoomData> Get(Room.TYPE type)
		{
			// Null for a type with no rooms in this tileset.
			this.roomsByType.TryGetValue(type, out var list);
			return list;
		}

		public void Add(RoomData roomData)
		{
			// A type's list is created the first time a room of that type arrives.
			if (!this.roomsByType.ContainsKey(roomData.type))
			{
				this.roomsByType.Add(roomData.type, new List<RoomData>());
			}

			this.roomsByType[roomData.type].Add(roomData);
		}
	}
}
