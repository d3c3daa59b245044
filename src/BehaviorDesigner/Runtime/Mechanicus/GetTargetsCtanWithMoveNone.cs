/*
 * Plans moves onto the tiles marked as move positions of the level's NodeNecronCtan.
 * GetSearchInfos maps each marker's transform position onto the 1x1 grid, floods walkable tiles
 * from the caster, and keeps each flooded tile that is a marked node the caster can stand on, each
 * with a path. GetTargetActions turns these into move-only actions with no skill and no target.
 * With no NodeNecronCtan present, nothing is planned.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using ZenveVik.PathFinding;
using ZenveVik.Utils.BFS;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/WithMove")]
    public class GetTargetsCtanWithMoveNone : GetTargetsWithMove
    {
        /// <summary>
        /// Rebuilt on each GetSearchInfos call that finds the Ctan. The set drops duplicates when
        /// two markers fall on the same node.
        /// </summary>
        private HashSet<GridNode> availableGridNodes;
        protected override void GetSearchInfos()
        {
            NodeNecronCtan nodeNecronCtan = SearchINodeDestroyableFactory.GetNodeCtan();
            if (nodeNecronCtan == null)
            {
                return;
            }

            availableGridNodes = new HashSet<GridNode>();
            foreach (NodeNecronCtanMoveNodePosition moveNodePosition in nodeNecronCtan.movePositionTiles)
            {
                GridNode gridNodePosition = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1).GetNode(moveNodePosition.transform.position);
                // A marker off the grid gives no node and is ignored.
                if (gridNodePosition == null)
                {
                    continue;
                }
                availableGridNodes.Add(gridNodePosition);
            }
            BFSGridNode bfsGridNode = new BFSGridNode(nodeSkillable.GridNode, nodeSkillable.GetSize(), true);
            // The flood distance equals the number of marked nodes: five markers on distinct nodes
            // allow a flood of distance 5, and markers farther away than that are never reached.
            bfsGridNode.distance = availableGridNodes.Count;
            bfsGridNode.AddConstraint(BFSGridNodeUtils.ConstraintWalkable);
            bfsGridNode.Calculate();

            foreach (BFSData<GridNode> bfsData in bfsGridNode.GetNodesData())
            {
                if (!availableGridNodes.Contains(bfsData.node))
                {
                    continue;
                }
                if (!SearchNodeConstraints.CanGoOnGridNode(nodeSkillable, bfsData.node))
                {
                    continue;
                }
                SearchInfo searchInfo = new SearchInfo(bfsData, bfsData);
                searchInfo.path = new GridPath(bfsData, nodeSkillable.GridNode);
                searchInfo.path.ApplyModifiers(nodeMoveable.GetSeeker());
                searchInfos.Add(searchInfo);
            }
        }

        protected override void GetTargetActions()
        {
            foreach (SearchInfo searchInfo in searchInfos)
            {
                if (searchInfo.path == null)
                {
                    continue;
                }
                
                BFSData<GridNode> destination = searchInfo.destination;
                // targetDestroyableInfo is never set in this task, so the action is a bare move.
                TargetAction targetAction = new TargetAction(null, searchInfo.targetDestroyableInfo);

                targetAction.AddMove(searchInfo.path, destination);
                targetActions.Add(targetAction);
            }
        }
    }
}
