/*
 * Moves the mechanicus party from its current room to a connected room. Execute waits for the
 * timeline to empty, then finds the start and end room tiles and the connection joining them in
 * either direction. It then chains Execute1, Execute2 and Execute3. Execute1 takes the path and
 * queues camera and footstep sound steps. Execute2 queues each pointer's walk on its own layer.
 * Execute3 focuses the road tiles, waits for the timeline, raises the awake value and records the
 * room change. The fields carry state between these stages, and NodeDungeonPointer.isMoving stays
 * true from the start of Execute2 to the end of Execute3.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
    public class TaskMapGoToNextRoom : TaskItem<Map>
    {
        private Vector2 roomPosition;
        private RoomTile startRoom;
        private RoomTile endRoom;
        private RoomConnection roomConnection;
        /// <summary>
        /// Grid positions along the connection, obtained relative to the start room; every pointer
        /// in Execute2 reuses the same list.
        /// </summary>
        private List<Vector2> path;

        public TaskMapGoToNextRoom(Map map, Vector2 roomPosition) : base(map)
        {
            this.roomPosition = roomPosition;
        }

        public override IEnumerator Execute()
        {
            // Nothing is queued or read until earlier timeline steps have finished playing.
            yield return WaitUntilTimelineEmpty.Default;
            startRoom = item.GetRoom(DungeonManager.GetMechanicus().data.room);
            
            endRoom = item.GetRoom(roomPosition);
            roomConnection = null;
            // A connection matches if it links the start room to the target position in either
            // orientation, and the first match found is used.
            foreach (RoomConnection roomC in item.GetRoomConnections())
            {
                if (roomC.GetRoom1().GetPosition() == startRoom.GetPosition() && roomC.GetRoom2().GetPosition() ==  roomPosition)
                {
                    roomConnection = roomC;
                    break;
                }
                if (roomC.GetRoom2().GetPosition() == startRoom.GetPosition() && roomC.GetRoom1().GetPosition() ==  roomPosition)
                {
                    roomConnection = roomC;
                    break;
                }
            }
            yield return Execute1();
        }

        private IEnumerator Execute1()
        {
            // The path is requested relative to the start room, and Execute2 treats path[0] as the
            // point the pointers are sorted against.
            path = roomConnection.GetPath(startRoom).ToList();

            // With a gamepad, the camera is moved instantly to the midpoint between the two room
            // tiles. For example, rooms at x 0 and x 10 centre it at x 5.
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                Vector3 tempCameraPos = Vector3.Lerp(startRoom.transform.position, endRoom.transform.position, 0.5f);
                AppendStep(new StepCameraCenter(DungeonManager.engine3D.containerCamera, tempCameraPos).SetInstant());
            }

            // Paths of four or more grid points play one footstep sound event, and shorter paths
            // play the other.
            if (path.Count >= 4)
            {
                AppendStep(new StepFmodEventPlayOneShot("event:/UI/UI_EXPLORATION/M_EXPLO_MarcheTechpriest_Standart"));
            }
            else
            {
                AppendStep(new StepFmodEventPlayOneShot("event:/UI/UI_EXPLORATION/M_EXPLO_MarcheTechpriest_Courte"));
            }

            yield return Execute2();
        }

        private IEnumerator Execute2()
        {
            NodeDungeonPointer.isMoving = true;
            int i = 0;
            List<NodeDungeonPointer> pointers = item.GetMechanicusPointers().ToList();
            // Pointers are sorted by distance from the first path point, so the closest one gets i
            // = 0 and sets off first.
            foreach (NodeDungeonPointer pointer in pointers.OrderBy(e => Vector2.Distance(e.data.position, item.GridToWorld(path[0]))))
            {
                // Each pointer gets its own character layer and a start delay of i × 0.2 seconds.
                // For example, the third pointer (i = 2) waits 0.4 seconds, so the walks overlap
                // in a staggered line.
                TimelineConfig.LAYER layer = TimelineConfig.GetCharacterLayer(i);
                AppendStep(new StepWait(i * 0.2f), layer);
                List<Vector3> steps = new List<Vector3>();
                foreach (Vector2 step in path)
                {
                    // Path points equal to the pointer's current grid position are dropped, so the
                    // pointer does not walk to where it already stands.
                    if (step == pointer.data.position) { continue; }
                    steps.Add(item.GridToWorld(step));
                }

                Vector3 worldPos;
                // The map supplies each pointer's final slot in the end room, as both a grid
                // position and a world position. The world position becomes the last point of the
                // walk.
                Vector2 gridPos = item.GetGridPositionForPointer(endRoom, out worldPos);
                steps.Add(worldPos);
                // The action stores the new grid position on the pointer, while the step animates
                // the move through the world points on the pointer's layer.
                AddAction(new ActionNodeDungeonPointerSetPosition(pointer, gridPos));
                AppendStep(new StepNodeDungeonPointerMove(pointer, steps, 3f), layer);

                i += 1;
            }
            
            yield return Execute3();
        }

        private IEnumerator Execute3()
        {
            // Road tiles are focused in the order the connection returns them for the start room.
            foreach (RoadTile roadTile in roomConnection.GetRoadTiles(startRoom))
            {
                AppendStep(new StepRoadTileFocus(roadTile));
            }
            // The idle task, the awake increase and the room change run only after every walk and
            // focus step has played.
            yield return WaitUntilTimelineEmpty.Default;
            yield return Execute(new TaskExploIdle());
            // The awake cost comes from GameplayConfig and depends on the target room position.
            yield return Execute(new TaskDungeonAwakeIncrease(GameplayConfig.GetVisitRoomAwakeCost(roomPosition)));
            // The room change is recorded last, so throughout the walk data.room still names the
            // start room.
            AddAction(new ActionNodePlayerGoToRoom(DungeonManager.GetMechanicus(), roomPosition));
            // isMoving is static, so one flag covers all pointers and is cleared only once the
            // whole move has finished.
            NodeDungeonPointer.isMoving = false;
        }
    }
}
