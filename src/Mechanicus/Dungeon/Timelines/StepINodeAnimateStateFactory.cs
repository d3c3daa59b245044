/*
 * Acts as a factory and also as a placeholder step: GetStep supplies the concrete animate-state
 * step to run. A NodeScarabs gets StepNodeScarabsAnimateState, and any other node gets
 * StepINodeAnimateState, both with the same trigger and instant flag. The factory's own IStep
 * members complete at once and do nothing.
 */
using System;
using UnityEngine;
using ZenveVik.Engine3D;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.Utils;
using ZenveVik.Utils.StateMachine;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepINodeAnimateStateFactory : IStepFactory, IStep
    {
        object creator;

        INode node;
        NodeConfig.TRIGGER trigger;
        bool instant;

        public StepINodeAnimateStateFactory(INode node, NodeConfig.TRIGGER trigger, bool workInECS = false)
        {
            this.node = node;
            this.trigger = trigger;
            this.instant = workInECS;
        }

        IStep IStepFactory.GetStep()
        {
            // For other node types the as-cast yields null, the truth test fails, and control
            // falls through to the generic step.
            NodeScarabs nodeScarabs = node as NodeScarabs;
            if (nodeScarabs)
            {
                return new StepNodeScarabsAnimateState(nodeScarabs, trigger, instant);
            }

            return new StepINodeAnimateState(node, trigger, instant);
        }

        void IStep.CreateBy(object creator)
        {
            try
            {
                // Stores the creator's text form instead of the object itself. If ToString throws,
                // the type name is stored.
                this.creator = creator.ToString();
            }
            catch (Exception)
            {
                this.creator = creator.GetType().ToString();
            }
        }

        object IStep.GetCreator()
        {
            return this.creator;
        }

        bool IStep.IsCompleted()
        {
            return true;
        }


        bool IStep.Execute(float deltaTime)
        {
            return true;
        }

        void IStep.Destroy()
        {

        }



    }
}
