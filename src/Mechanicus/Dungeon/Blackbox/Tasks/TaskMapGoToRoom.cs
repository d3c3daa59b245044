/*
 * Runs a full move to a room in a fixed order: a room-hide task, then the travel, then a
 * room-display task, each awaited before the next starts. isStart decides whether the party is
 * placed in a start room or walks from its current room along a connection.
 */
using System.Collections;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.Config;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskMapGoToRoom : TaskItem<Map>
    {
        private bool isStart;
        private Vector2 roomPosition;
      
        public TaskMapGoToRoom(Map map, Vector2 roomPosition, bool isStart) : base(map)
        {
            this.isStart = isStart;
            this.roomPosition = roomPosition;
        }

        public override IEnumerator Execute()
        {
            yield return Execute(new TaskMapRoomHide(item, roomPosition));
            // Only the travel task differs between the two cases; the hide and display tasks
            // around it run either way.
            if (isStart)
            {
                yield return Execute(new TaskMapGoToStartRoom(item, roomPosition));
            }
            else
            {
                yield return Execute(new TaskMapGoToNextRoom(item, roomPosition));
            }
           
            yield return Execute(new TaskMapRoomDisplay(item, roomPosition));
        }
    }
}
