/*
 * Spawns a door event at a given position and links it to the two rooms it joins. Execute runs the
 * base spawn sequence to completion first. Only then does it call Setup with room1 and room2, so
 * the door is configured after it has been renamed and initialised.
 */
using System.Collections;
using Mechanicus.Config;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskExploSpawnEventDoor : TaskExploSpawnEvent<NodeDungeonEventDoor>
    {
        private Vector2 position;
        private Vector2 room1;
        private Vector2 room2;

        public TaskExploSpawnEventDoor(Map map, DungeonEvent dungeonEvent, Vector2 roomPosition, Vector2 position, Vector2 room1, Vector2 room2) : base(map, dungeonEvent, roomPosition)
        {
            this.position = position;
            this.room1 = room1;
            this.room2 = room2;
        }

        public override IEnumerator Execute()
        {
            yield return base.Execute();
            // GetNodeEvent is null when the map returned no door, and then Setup is skipped.
            INodeDungeonEventDoor nodeEventDoor = GetNodeEvent();
            if (nodeEventDoor != null)
            {
                nodeEventDoor.Setup(room1, room2);
            }
        }

        protected override NodeDungeonEventDoor AddEvent()
        {
            // Unlike the other spawn tasks, this passes an explicit tile position as well as the
            // room position.
            return map.AddEventDoor<NodeDungeonEventDoor>(dungeonEvent, roomPosition, position);
        }
    }
}
