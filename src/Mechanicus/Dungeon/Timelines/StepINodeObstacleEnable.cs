/*
 * Re-enables each collider renderer on a node whose GameObject sits on an obstacle layer, and
 * finishes on the first Update. It is the counterpart of StepINodeObstacleDisable.
 */
using System.Collections.Generic;
using ZenveVik.Engine3D;
using UnityEngine;
using Mechanicus.Config;
using Mechanicus.Dungeon.Entities;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepINodeObstacleEnable : StepItem<INode>
    {
        public StepINodeObstacleEnable(INode node) : base(node)
        {
        }

        public override void Start()
        {            
            List<NodeRenderer3DCollider> nodeRenderer3DColliders = item.GetNodeRenderer().Gets<NodeRenderer3DCollider>();
            foreach (NodeRenderer3DCollider nodeRenderer3DCollider in nodeRenderer3DColliders)
            {
                // The layer test is the same as in the disable step. If the layers have not
                // changed in between, enabling after disabling turns back on exactly the colliders
                // that were turned off.
                if (Engine3DLayer.LayerIsObstacle(nodeRenderer3DCollider.gameObject.layer))
                {
                    nodeRenderer3DCollider.enabled = true;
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
