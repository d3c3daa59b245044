/*
 * Disables each collider renderer on a node whose GameObject sits on an obstacle layer, and
 * finishes on the first Update. StepINodeObstacleEnable turns the same colliders back on.
 */
using System.Collections.Generic;
using ZenveVik.Engine3D;
using UnityEngine;
using Mechanicus.Config;
using Mechanicus.Dungeon.Entities;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepINodeObstacleDisable : StepItem<INode>
    {
        public StepINodeObstacleDisable(INode node) : base(node)
        {
        }

        public override void Start()
        {            
            List<NodeRenderer3DCollider> nodeRenderer3DColliders = item.GetNodeRenderer().Gets<NodeRenderer3DCollider>();
            foreach (NodeRenderer3DCollider nodeRenderer3DCollider in nodeRenderer3DColliders)
            {
                // Only obstacle-layer colliders are touched. For example, a node with one obstacle
                // collider and one collider on another layer keeps the second one active.
                if (Engine3DLayer.LayerIsObstacle(nodeRenderer3DCollider.gameObject.layer))
                {
                    nodeRenderer3DCollider.enabled = false;
                }
            }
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
