using System;
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Saved state of one room of the dungeon map: where it sits, its footprint, the battle room
	/// behind it and the events placed in it. A room tile keeps its live state in one of these, and
	/// the save stores them as they are.
	/// </summary>
	[Serializable]
	public class RoomTileData
	{
		/// <summary>
		/// One event node of the room, as it is respawned on load.
		/// </summary>
		[Serializable]
		public class SavedNodeEvent
		{
			public DungeonEvent dungeonEvent;
			public Vector3 worldPosition;
			public object eventData;

			public SavedNodeEvent()
			{
			}

			public SavedNodeEvent(DungeonEvent dungeonEvent, Vector3 worldPosition, object eventData)
			{
				this.dungeonEvent = dungeonEvent;
				this.worldPosition = worldPosition;
				this.eventData = eventData;
			}
		}

		/// <summary>
		/// Map cell of the origin of the room shape.
		/// </summary>
		public Vector2 basePosition;

		/// <summary>
		/// Position the room is known by: the map, the player and the events refer to the room
		/// with it.
		/// </summary>
		public Vector2 position;

		public RoomShape roomShape;
		public RoomData roomData;
		public RoomTemplateData.TEMPLATE template;
		public Room.TYPE roomType;

		/// <summary>
		/// Events of a room are shown on the map once it is visited, or earlier when this is set.
		/// </summary>
		public bool revealEvent;

		public List<SavedNodeEvent> savedNodeEvent = new List<SavedNodeEvent>();
		public List<SavedNodeEvent> savedNodeEventsDoor = new List<SavedNodeEvent>();
	}
}
