/*
 * Freezes the animators of a node's 3D models for a set number of seconds. Start sets each
 * animator's speed to 0 and resets the timer, Update adds frame time until the duration is
 * reached, and End sets each speed back to 1.
 */
using System.Collections.Generic;
using ZenveVik.Engine3D;
using UnityEngine;
using Mechanicus.Config;
using Mechanicus.Dungeon.Entities;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Config;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepINodeAnimatorPauseForSeconds : StepItem<INode>
    {
        float duration;
        float timer;



        public StepINodeAnimatorPauseForSeconds(INode node, float duration) : base(node)
        {
            this.duration = duration;
        }

        public override void Start()
        {
            List<NodeRenderer3DModel> nodeRenderer3DModels = item.Get().nodeRenderer.Gets<NodeRenderer3DModel>();
            foreach (NodeRenderer3DModel nodeRenderer3DModel in nodeRenderer3DModels)
            {                
                nodeRenderer3DModel.Animator.speed = 0;
            }
            timer = 0;
        }

        public override bool Update(float deltaTime)
        {
            // A duration of 0 or less ends the step on the first Update. For example, a duration
            // of 0.5 with 0.2 s frames reaches 0.4 on the second call and 0.6 on the third, which
            // finishes it.
            timer += deltaTime;
            return timer >= duration;
        }

        public override void End()
        {
            List<NodeRenderer3DModel> nodeRenderer3DModels = item.Get().nodeRenderer.Gets<NodeRenderer3DModel>();
            foreach (NodeRenderer3DModel nodeRenderer3DModel in nodeRenderer3DModels)
            {
                nodeRenderer3DModel.Animator.speed = 1f;
            }
        }

        public override string ToString()
        {
            return base.ToString() + " pausing for: " + duration;
        }

    }
}
