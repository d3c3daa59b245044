/*
 * Redraws the rooms the player has visited, in the order of the visitedRooms list. Each visited
 * tile gets a show step. For the current room, the tile is marked current and the road tiles of
 * its connections are focused. A one-second wait follows each fight room. Map events are refreshed
 * once every room is queued.
 */
using System.Collections;
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskMapRoomDisplay : TaskItem<Map> {
        // ##################################################################################################################
        private Vector2 roomPositionCurrent;

        // ##################################################################################################################
        public TaskMapRoomDisplay(Map map, Vector2 roomPosition) : base(map) {
            roomPositionCurrent = roomPosition;
        }

        // ##################################################################################################################
        public override IEnumerator Execute() {
            if (item == null) yield break;

            // Positions without a tile on this map are skipped.
            foreach (Vector2 roomPosition in DungeonManager.GetMechanicus().data.visitedRooms) {
                RoomTile roomTile = item.GetRoom(roomPosition);
                if (roomTile == null) continue;
                AppendStep(new StepRoomTileShow(roomTile, false));

                foreach (RoomConnection roomConnection in roomTile.GetConnections()) {
                    if (roomConnection == null) continue;

                    // The test does not depend on the connection. So the current room gets
                    // SetCurrent once per non-null connection, and a current room with none is
                    // never marked.
                    if (roomPositionCurrent == roomPosition) {
                        roomTile.SetCurrent();

                        // Road tiles are taken from the Room1 side of each connection.
                        foreach (RoadTile roadTile in roomConnection.GetRoadTiles(roomConnection.GetRoom1())) {
                            AppendStep(new StepRoadTileFocus(roadTile));
                        }
                    }
                }

                if (roomTile.IsFight()) {
                    // The pause is queued after that room's own steps, before the next visited
                    // room.
                    AppendStep(new StepWait(1f));
                }
            }

            yield return Execute(new TaskMapEventRefresh(item));
        }
    }
}
