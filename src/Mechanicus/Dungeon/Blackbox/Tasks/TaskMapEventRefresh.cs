/*
 * Rebuilds which event triggers are visible across the map. It first hides every event in every
 * room tile. It then walks the visited rooms whose events the mechanicus may view and shows their
 * events again. Door events are shown only in the current room. Other events are shown in any
 * viewable visited room unless they have ended.
 */
using System.Collections;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskMapEventRefresh : TaskItem<Map>
    {
        public TaskMapEventRefresh(Map map) : base(map)
        {
        }

        public override IEnumerator Execute()
        {
            // Hiding everything first means events in rooms that can no longer be viewed, or
            // events that have ended, stay hidden after the refresh.
            foreach (RoomTile room in item.GetRoomTiles())
            {
                foreach(INodeDungeonEvent nodeEvent in room.GetNodeEvents())
                {
                    yield return Execute(new TaskINodeDungeonEventHide(nodeEvent));
                }
            }
            
            foreach (var visitedRoom in DungeonManager.GetMechanicus().data.visitedRooms)
            {
                RoomTile roomTile =  item.GetRoom(visitedRoom);
                bool isCurrentRoom = DungeonManager.GetMechanicus().data.room == visitedRoom;
                // Rooms skipped here keep the hidden state set by the first pass.
                if (!SearchNodePlayerConstraints.CanViewRoomEvents(DungeonManager.GetMechanicus(), roomTile)) { continue; }

                foreach (INodeDungeonEvent nodeEvent in roomTile.GetNodeEvents())
                {
                    if (nodeEvent is INodeDungeonEventDoor doorEvent )
                    {
                        if (isCurrentRoom)
                        {
                            yield return Execute(new TaskINodeDungeonEventShow(doorEvent));
                        }

                        // Doors outside the current room stay hidden, and the ended check below is
                        // never applied to doors.
                        continue;
                    }
                    
                    if (SearchINodeDungeonEventConstraints.IsEnded(nodeEvent)) { continue; }
                    
                    yield return Execute(new TaskINodeDungeonEventShow(nodeEvent));
                }
            }
        }
    }
}
