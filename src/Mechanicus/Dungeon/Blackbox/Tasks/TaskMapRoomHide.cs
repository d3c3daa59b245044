/*
 * Resets the map view around one room. Every tile except the one at roomPosition is hidden at
 * once. Each visited room is marked visited, and where the player may view its events, their
 * trigger UI is hidden. Each road tile is then blurred or unblurred depending on whether both of
 * its connection's rooms are visited. Tile hide and visit calls act immediately, while event and
 * road changes are queued as timeline steps.
 */
using System.Collections;
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskMapRoomHide : TaskItem<Map> {
        // #################################################################################################################################
        private readonly Vector2 roomPosition;

        // #################################################################################################################################
        public TaskMapRoomHide(Map map, Vector2 roomPosition) : base(map) {
            this.roomPosition = roomPosition;
        }

        // #################################################################################################################################
        public override IEnumerator Execute() {
            if (item == null) yield break;

            foreach (RoomTile roomTileTemp in item.GetRoomTiles()) {
                if (roomTileTemp == null) continue;
                // The tile at the given position keeps its current display state.
                if (roomTileTemp.GetPosition() != roomPosition) roomTileTemp.Hide();
            }

            // Inside this loop, roomPosition names the loop variable, not the field.
            foreach (Vector2 roomPosition in DungeonManager.GetMechanicus().data.visitedRooms) {
                RoomTile roomTile = item.GetRoom(roomPosition);
                if (roomTile == null) continue;
                roomTile.Visit();

                // Event trigger UI is only hidden for rooms whose events the player is allowed to
                // view.
                if (SearchNodePlayerConstraints.CanViewRoomEvents(DungeonManager.GetMechanicus(), roomTile)) {
                    foreach (INodeDungeonEvent nodeDungeonEvent in roomTile.GetNodeEvents()) {
                        if (nodeDungeonEvent == null) continue;
                        AppendStep(new StepUIDungeonEventTriggerHide(nodeDungeonEvent));
                    }
                }
            }

            foreach (RoomConnection roomConnection in item.GetRoomConnections()) {
                if (roomConnection == null) continue;

                foreach (RoadTile roadTile in roomConnection.GetRoadTiles(roomConnection.GetRoom1())) {
                    if (roadTile == null) continue;
                    // Example: if Room1 is visited and Room2 is not, blur is false; if both are
                    // visited, it is true. The value is the same for every road tile of a
                    // connection.
                    bool blur = DungeonManager.GetMechanicus().data.visitedRooms.Contains(roomConnection.GetRoom1().GetPosition()) && DungeonManager.GetMechanicus().data.visitedRooms.Contains(roomConnection.GetRoom2().GetPosition());
                    AppendStep(new StepRoadTileBlur(roadTile, blur));
                }
            }
        }
    }
}
