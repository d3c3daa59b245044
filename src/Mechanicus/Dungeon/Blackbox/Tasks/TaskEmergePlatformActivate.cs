/*
 * Plays an emerge platform's activation and brings the nodes it carries into the current battle
 * room. After the camera move and the activation action, the coroutine waits for the platform to
 * report itself active. Each contained node then changes room and enters it; interactive nodes are
 * also initialised and possibly queued. A second pass registers controllable nodes for turns and
 * activates area triggers. Queued interactives fire together at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Config;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{

    public class TaskEmergePlatformActivate : TaskItem<EmergePlatform>, ITaskINodeInteractive
    {

        public TaskEmergePlatformActivate(EmergePlatform platform) : base(platform)
        {

        }

        public override IEnumerator Execute()
        {
            Vector3 position = this.item.data.Position;
            // Flattened to y = 0 so the camera centres on the floor point under the platform.
            position.y = 0f;

            //カメラをエマージプラットフォーム位置に移動
            this.AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, position, 1.0f));

            //プラットフォームをアクティブにする
            ActionEmergePlatformActivate act = new ActionEmergePlatformActivate(this.item);
            this.AddAction(act);

            // Holds the task here so nodes move only after the activation action has set
            // isPlatformActive.
            yield return new WaitUntil(()=> act.isPlatformActive);

            this.AddAction(new ActionEmergePlatformEmergeEnded(this.item));

            List<INodeInteractive> nodeInteractives = new List<INodeInteractive>();
            int i = 1;

            // The true argument includes inactive children, so hidden nodes on the platform are
            // moved too.
            Array array = ((INodeContainer)this.item).GetContainer().GetComponentsInChildren<INode>(true);
            foreach (INode node in array)
            {
                TimelineConfig.LAYER layer = TimelineConfig.GetInteractiveLayer(i);
                layer = TimelineConfig.LAYER.DEFAULT;
                i = i + 1;

                // Each node is moved to BattleManager.room before its room-enter task runs, and
                // both get the same layer value.
                ActionNodeChangeRoom acauseNodeChangeRoom = new ActionNodeChangeRoom(node.Get(), BattleManager.room);
                acauseNodeChangeRoom.AddParam(BlackboxConfig.PARAMS.STEP_LAYER, layer);
                this.AddAction(acauseNodeChangeRoom);

                TaskNodeRoomEnter taskNodeRoomEnter = new TaskNodeRoomEnter(node.Get());
                taskNodeRoomEnter.SetStepLayer(layer);

                yield return this.Execute(taskNodeRoomEnter);

                // Non-interactive nodes stop after entering the room; interactive ones are
                // initialised, and only those passing CanAutoExecuteWhenEnterRoom are queued.
                INodeInteractive iNodeInteractive = node as INodeInteractive;
                if (iNodeInteractive == null)
                {
                    continue;
                }

                yield return this.Execute(new TaskINodeInteractiveInitialize(iNodeInteractive));
                
                if (SearchINodeInteractiveConstraints.CanAutoExecuteWhenEnterRoom(iNodeInteractive) == false)
                {
                    continue;
                }

                nodeInteractives.Add(iNodeInteractive);
            }

            foreach (Node node in ((INodeContainer)this.item).GetNodes())
            {
                INodeControllable nodeControllable = node.GetComponent<INodeControllable>();
                if (nodeControllable != null)
                {
                    this.AddAction(new ActionTurnEntityAdd(BattleManager.TurnManager, nodeControllable));
                }

                IAreaTrigger areaTrigger = node.GetComponent<IAreaTrigger>();
                if (areaTrigger != null)
                {
                    yield return this.Execute(new TaskIAreaTriggerActive(areaTrigger));
                }
            }

            // Runs only when at least one node qualified for auto execution.
            if (nodeInteractives.Count > 0)
            {
                yield return this.Execute(new TaskINodeInteractiveAutoExecuteWhenEnterRoomTriggerAll(nodeInteractives));
            }
        }

        void ITaskINodeInteractive.SetINodeInteractive(INodeInteractive nodeInteractive)
        {
        }
    }
}
