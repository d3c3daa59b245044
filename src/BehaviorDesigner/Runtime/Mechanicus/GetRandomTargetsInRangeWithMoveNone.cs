/*
 * Plans one move toward the flooded tile farthest from the caster. GetSearchInfos floods walkable
 * tiles up to a distance of 40 and keeps the tile at the greatest straight-line distance from the
 * caster. It then walks back along that tile's search parents to a tile the caster can stand on
 * within movement range. GetTargetActions turns that single entry into an action carrying the
 * skill but no target.
 */
using BehaviorDesigner.Runtime.Tasks;
using ZenveVik.PathFinding;
using ZenveVik.Utils.BFS;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/WithMove")]
    public class GetRandomTargetsInRangeWithMoveNone : GetTargetsWithMove
    {

        protected override void GetTargetActions()
        {
            foreach (SearchInfo searchInfo in searchInfos)
            {
                if (searchInfo.path == null)
                {
                    continue;
                }
                
                // Casting null to TargetDestroyableInfo selects that constructor overload, so the
                // action holds the skill and no target.
                TargetAction targetAction = new TargetAction(skill, (TargetDestroyableInfo) null);

                targetAction.AddMove(searchInfo.path, searchInfo.destination);
                targetActions.Add(targetAction);
            }
        }
        
        protected override void GetSearchInfos()
        {
            BFSGridNode bfsGridNode = new BFSGridNode(nodeSkillable.GridNode, nodeSkillable.GetSize(), true);
            bfsGridNode.distance = 40;
            bfsGridNode.AddConstraint(BFSGridNodeUtils.ConstraintWalkable);
            
            bfsGridNode.Calculate();

            // Starting at float.MinValue lets the first tile always win. Equal distances are
            // skipped, so later ties keep the earlier tile.
            float maxDistance = float.MinValue;
            BFSData<GridNode> max = null;
            foreach (BFSData<GridNode> gridNode in bfsGridNode.GetNodesData())
            {
                float dist = Vector3.Distance(nodeSkillable.GridNode.Position, gridNode.node.Position);
                if (dist <= maxDistance)
                {
                    continue;
                }
                maxDistance = dist;
                max = gridNode;
            }

            if (max == null)
            {
                return;
            }
            SearchInfo searchInfo = new SearchInfo(max, max);
            BFSData<GridNode> bfsDataOptimal = max;
            // The walk starts at the parent and skips tiles the caster cannot occupy. It stops at
            // the first usable tile within movementRangeMax, or at the root entry when none
            // qualifies.
            while (bfsDataOptimal.parentData != null)
            {
                bfsDataOptimal = bfsDataOptimal.parentData;
                if (!SearchNodeConstraints.CanGoOnGridNode(nodeSkillable, bfsDataOptimal.node))
                {
                    Debug($"Cant go on node: {bfsDataOptimal.node}");
                    continue;
                }
                if (bfsDataOptimal.totalDistance <= movementRangeMax)
                {
                    break;
                }
            }
            searchInfo.path = new GridPath(bfsDataOptimal, nodeSkillable.GridNode);
            // Modifiers come from nodeMoveable, which OnStart sets only when the caster is an
            // INodeMovable.
            searchInfo.path.ApplyModifiers(nodeMoveable.GetSeeker());
            
            searchInfos.Add(searchInfo);
        }
    }
}
