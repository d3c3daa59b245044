/*
 * Saves the dungeon layout: the overall bounds, the room tiles, the connections between rooms and
 * the starting room.
 */
using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Saves
{
    public class SaveDataDungeonMap : SaveData
    {
        public Bounds bounds;
        public List<RoomTileData> rooms;
        public List<RoomConnection> roomConnections;
        public RoomTileData startRoom;

        [System.Runtime.Serialization.OnSerializing]
        internal void OnSerializingMethod(System.Runtime.Serialization.StreamingContext context)
        {

        }

        [System.Runtime.Serialization.OnDeserialized()]
        internal void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {

        }

        public override void SetDefaultValues()
        {
            // The default Bounds has a zero centre and zero size; startRoom is not assigned here,
            // so it is null on a new instance.
            bounds = new Bounds();
            rooms = new List<RoomTileData>();
            roomConnections = new List<RoomConnection>();
        }

        public override void DataLoaded() { }
    }
}
