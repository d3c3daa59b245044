/*
 * Spawns a plain dungeon event at the room position through map.AddEvent. Naming, initialisation
 * and the frame waits come from the base spawn sequence.
 */
using DG.Tweening;
using Mechanicus.Config;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskExploSpawnEventDefault : TaskExploSpawnEvent<INodeDungeonEvent>
    {
        public TaskExploSpawnEventDefault(Map map, DungeonEvent dungeonEvent, Vector2 roomPosition, Vector2? position = null) : base(map, dungeonEvent, roomPosition)
        {
        }

        protected override INodeDungeonEvent AddEvent()
        {
            return map.AddEvent<INodeDungeonEvent>(dungeonEvent, roomPosition);
        }
    }
}
