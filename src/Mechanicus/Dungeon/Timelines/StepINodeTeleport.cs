/*
 * Moves a node's GameObject straight to a world-space position when the step starts, with no tween
 * or path, and completes on the first Update.
 */
using UnityEngine;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepINodeTeleport : Step
    {
        readonly INode node;
        readonly Vector3 destination;

        public StepINodeTeleport(INode node, Vector3 destination)
        {
            this.node = node;
            this.destination = destination;
        }

        public override void Start()
        {
            node.Get().transform.position = destination;
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {

        }

    }
}
