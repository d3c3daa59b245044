/*
 * Creates a pointer marker for a controllable node inside a map room. The pointer prefab is cloned
 * under the room tile and linked to the node. When the node has a 3D renderer, a cyan preview of
 * it is attached above the marker. After one frame the clone is initialized, given a grid slot,
 * and registered on the map through an action. A pointer refresh then applies the visibility
 * limit.
 */
using System.Collections;
using BehaviorDesigner.Runtime.Tasks;
using ZenveVik.AssetLibrary;
using ZenveVik.Engine3D;
using ZenveVik.Utils;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskMapPointerAdd : TaskItem<Map> {
        // ##################################################################################################################
        private Vector2 roomPosition;
        /// <summary>
        /// Prefab template; only its clone is modified.
        /// </summary>
        private NodeDungeonPointer pointer;
        private readonly INodeControllable nodeControllable;

        // ##################################################################################################################
        public TaskMapPointerAdd(Map map, Vector2 roomPosition, NodeDungeonPointer pointer, INodeControllable nodeControllable) : base(map) {
            this.roomPosition = roomPosition;
            this.pointer = pointer;
            this.nodeControllable = nodeControllable;
        }

        // ##################################################################################################################
        public override IEnumerator Execute() {
            RoomTile room = item.GetRoom(roomPosition);

            // The clone is parented to the room tile's transform.
            NodeDungeonPointer pointerTemp = Object.Instantiate(pointer, room.transform);
            pointerTemp.nodeControllable = nodeControllable;

            NodeRenderer3D nodeRenderer3D = nodeControllable.GetNodeRenderer();

            // Nodes without a renderer get a pointer with no preview.
            if (nodeRenderer3D != null) {
                NodeDungeonPointerPreview nodeDungeonPointerPreview = Object.Instantiate(AssetLibrary.Get<ExplorationLibrary>().hudTechpriestPreview);
                nodeDungeonPointerPreview.transform.SetParent(pointerTemp.transform);
                // These local values are set after parenting, so they are relative to the pointer:
                // 0.5 units up, no rotation, ten times scale.
                nodeDungeonPointerPreview.transform.localPosition = Vector3.zero + new Vector3(0f, 0.5f, 0f);
                nodeDungeonPointerPreview.transform.localEulerAngles = Vector3.zero;
                nodeDungeonPointerPreview.transform.localScale = Vector3.one * 10f;
                nodeDungeonPointerPreview.Show(nodeRenderer3D, Color.cyan);
            }

            // The clone is initialized one frame after it is instantiated.
            yield return new CustomWaitForNextFrame();
            yield return Execute(new TaskObjectInitialize(pointerTemp));

            // The grid slot and the world position returned through the out parameter both come
            // from the map, based on the room.
            Vector2 gridPosition = item.GetGridPositionForPointer(room, out Vector3 position);
            AddAction(new ActionMapPointerAdd(item, pointerTemp, gridPosition, position));
            // The refresh counts the new pointer, so it is hidden if four living pointers are
            // already shown before it.
            yield return Execute(new TaskMapPointerRefresh(item));
        }
    }
}
