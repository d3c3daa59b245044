/*
 * Fires an animator trigger on each 3D model of a node. Unless the step is instant, it then waits
 * for a state-machine end event from one of those animators. Start subscribes to the static
 * StateMachineEvent.OnEnd before setting any trigger and End unsubscribes, so both must run or the
 * handler lingers.
 */
using System.Collections.Generic;
using ZenveVik.Engine3D;
using UnityEngine;
using Mechanicus.Config;
using Mechanicus.Dungeon.Entities;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Config;
using ZenveVik.Utils;
using ZenveVik.Utils.StateMachine;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepINodeAnimateState : StepItem<INode>
    {
        readonly NodeConfig.TRIGGER trigger;
        readonly bool instant;

        bool isComplete;

        public StepINodeAnimateState(INode node, NodeConfig.TRIGGER trigger, bool instant) : base(node)
        {
            this.trigger = trigger;
            this.instant = instant;
        }

        public override void Start()
        {
            if(!instant)
            {
                StateMachineEvent.OnEnd += OnEnd;
            }

            bool setTrigger = false;
            List<NodeRenderer3DModel> nodeRenderer3DModels = item.Get().nodeRenderer.Gets<NodeRenderer3DModel>();
            foreach (NodeRenderer3DModel nodeRenderer3DModel in nodeRenderer3DModels)
            {               
                nodeRenderer3DModel.ActivateAnimator();
                if (nodeRenderer3DModel.Animator.HasParameter(trigger.ToString()))
                {
                    nodeRenderer3DModel.Animator.SetTrigger(trigger.ToString());
                    setTrigger = true;
                }
            }

            // If no model has a parameter named after the trigger, the step completes at once
            // instead of waiting for an end event.
            if(!setTrigger)
            {
                isComplete = true;
            }
        }

        public override bool Update(float deltaTime)
        {
            // Instant steps finish on the first Update whatever the animation is doing. Other
            // steps wait for the flag set by OnEnd or by the no-trigger case.
            return isComplete || instant;
        }

        public override void End()
        {
            if(!instant)
            {
                StateMachineEvent.OnEnd -= OnEnd;
            }
        }
        
        void OnEnd(Animator animator)
        {
            List<NodeRenderer3DModel> nodeRenderer3DModels = item.Get().nodeRenderer.Gets<NodeRenderer3DModel>();
            foreach (NodeRenderer3DModel nodeRenderer3DModel in nodeRenderer3DModels)
            {
                // Any end event from one of this node's animators counts, matched by animator
                // reference. Events from other animators are ignored.
                if (nodeRenderer3DModel.Animator == animator)
                {
                    isComplete = true;
                    return;
                }
            }
        }

        public override string ToString()
        {
            return base.ToString() + " trigger: " + trigger;
        }

    }
}
