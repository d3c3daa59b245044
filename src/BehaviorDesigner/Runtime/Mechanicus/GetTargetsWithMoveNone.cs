/*
 * Plans plain movement toward enemies, with no skill attached. GetSearchInfos floods walkable
 * squares up to 40 from the unit. For each active living enemy that is destroyable and not under
 * BuffStealth, it prefers the cheapest flood square on the enemy's outline that is walkable and
 * that the unit may stand on. Failing that, it takes the flood square nearest in straight line to
 * any enemy square. It then walks that square's parent chain back to within movementRangeMax and
 * builds a path there. GetTargetActions wraps every entry with a path in a skill-less TargetAction
 * aimed at that enemy.
 */
using BehaviorDesigner.Runtime.Tasks;
using ZenveVik.PathFinding;
using ZenveVik.Utils.BFS;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Level;
using System.Collections.Generic;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;
using Mechanicus.Dungeon.Data.Buffs;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/WithMove")]
    public class GetTargetsWithMoveNone : GetTargetsWithMove
    {
        protected override void GetSearchInfos () {
            // The flood reaches far past movementRangeMax so distant enemies still get an approach
            // square; the path is trimmed to the move range further down.
            BFSGridNode bfsNode = new BFSGridNode (nodeSkillable.GridNode, nodeSkillable.GetSize (), true) { distance = 40f };
            bfsNode.AddConstraint (BFSGridNodeUtils.ConstraintWalkable);
            bfsNode.Calculate ();
            IList<INodeControllable> enemyNodes = SearchINodeControllableFactory.GetAllEnemyActiveAlive (nodeSkillable.GetPlayer ());
            foreach (INodeControllable iNodeControllable in enemyNodes) {
                INodeDestroyable iNodeDestroyable = iNodeControllable as INodeDestroyable;
                if (iNodeDestroyable == null)
                    continue;
                INodeBuffable iNodeBuffable = iNodeControllable as INodeBuffable;
                if (iNodeBuffable != null && iNodeBuffable.GetBuffs ().Has<BuffStealth> ()) {
                    continue;
                }
                Debug ("INodeControllable: " + iNodeControllable); 
                float validCost = float.MaxValue;
                BFSData<GridNode> bestData = null;
                // The nested loops match flood entries to the enemy's outline squares and keep the
                // lowest range, so outline squares reached at range 3 and 5 leave the range-3 one
                // chosen.
                foreach (BFSData<GridNode> nodeData in bfsNode.GetNodesData ()) {
                    foreach (GridNode node in iNodeControllable.GetOutlineGridNodes ()) {
                        if (!node.Walkable)
                            continue;
                        if (!SearchNodeConstraints.CanGoOnGridNode (nodeSkillable, node))
                            continue;
                        if (nodeData.node != node)
                            continue;
                        Debug ("Node: " + nodeData.node + " " + nodeData.range + " " + validCost + " " + movementRangeMax);
                        if (nodeData.range < validCost) {
                            validCost = nodeData.range;
                            bestData = nodeData;
                        }
                    }
                }
                // Fallback when no outline square matched: the flood square nearest by
                // straight-line distance to any of the enemy's squares, with no walkability or
                // stand checks, so the unit still closes in.
                if (bestData == null) {
                    float closestDistance = float.MaxValue;
                    foreach (BFSData<GridNode> nodeData in bfsNode.GetNodesData ()) {
                        foreach (GridNode node in iNodeControllable.GetGridNodes ()) {
                            float range = Vector3.Distance (node.Position, nodeData.node.Position);
                            if (range < closestDistance) {
                                closestDistance = range;
                                bestData = nodeData;
                            }
                        }
                    }
                }
                if (bestData == null)
                    continue;
                Debug ("Node: " + bestData.node + " " + bestData.range + " " + bestData.totalDistance + " " + movementRangeMax);
                // The entry keeps the full bestData as destination even when the path built below
                // stops earlier on the chain.
                SearchInfo searchInfo = new SearchInfo (lookAt: bestData, destination: bestData) { targetDestroyableInfo = new TargetDestroyableInfo (nodeSkillable, iNodeDestroyable) };
                searchInfos.Add (searchInfo);
                // When bestData equals the square given by the enemy's data, the path stays null
                // and GetTargetActions skips the entry.
                if (iNodeControllable.Get ().data.GetGridNode () != bestData.node) {
                    BFSData<GridNode> nodeData = bestData;
                    // Steps back toward the start past squares the unit can't stand on and squares
                    // whose totalDistance exceeds movementRangeMax; with movementRangeMax 4 and a
                    // chain at 7, 5, 3 it stops on the 3 square, and the root entry with no parent
                    // always ends the walk.
                    while (nodeData.parentData != null) {
                        if (!SearchNodeConstraints.CanGoOnGridNode (nodeSkillable, nodeData.node)) {
                            Debug ("Cant go on node: " + nodeData.node);
                            nodeData = nodeData.parentData;
                            continue;
                        }
                        if (nodeData.totalDistance > movementRangeMax)
                            nodeData = nodeData.parentData;
                        else
                            break;
                    }
                    searchInfo.path = new GridPath (nodeData, nodeSkillable.GridNode);
                    searchInfo.path.ApplyModifiers (nodeMoveable.GetSeeker ());
                }
            }
            Debug ("SearchInfos: " + searchInfos.Count);
        }

        protected override void GetTargetActions () {
            foreach (SearchInfo searchInfo in searchInfos) {
                if (searchInfo.path == null)
                    continue;
                BFSData<GridNode> bfsData = searchInfo.destination;
                // A null skill makes this action a pure move toward the target.
                TargetAction targetAction = new TargetAction (null, searchInfo.targetDestroyableInfo);
                targetAction.AddMove (searchInfo.path, bfsData);
                targetActions.Add (targetAction);
            }
        }
    }
}
