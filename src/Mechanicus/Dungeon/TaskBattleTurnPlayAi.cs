/*
 * Starts an AI-controlled node's battle turn: it waits one frame, queues a step that waits on the
 * default layer's last step, then enables the node's Behavior Designer behavior tree.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.Utils.YieldInstruction;
using UnityEngine;
using static Mechanicus.Dungeon.Timelines.TimelineConfig;

// ReSharper disable once CheckNamespace

namespace Mechanicus.Dungeon
{
    public class TaskBattleTurnPlayAi : TaskBattleTurnPlay
    {
        private readonly INodeControllable nodeControllable;

        public TaskBattleTurnPlayAi(INodeControllable nodeControllable)
        {
            this.nodeControllable = nodeControllable;
        }

        public override IEnumerator Execute()
        {
            yield return new CustomWaitForNextFrame();

            AppendStep(new StepWaitLastStepLayer(LAYER.DEFAULT, SUB_LAYER.DEFAULT));
            
            // GetComponent returns null when no BehaviorTree is attached, so an AI-controlled node
            // must carry one for EnableBehavior to run.
            var behaviorTree = nodeControllable.Get().GetComponent<BehaviorDesigner.Runtime.BehaviorTree>();
            behaviorTree.EnableBehavior();
        }
    }
}
