/*
 * Builds move-only actions that bring the caster toward each other active, living ally of its
 * player. GetSearchInfos floods walkable tiles from the caster and picks, for each ally, the
 * flooded tile nearest to it. It then walks back along that tile's search parents to the first
 * tile the caster may stand on within its movement range, and stores a path to that tile.
 * GetTargetActions turns each entry that got a path into an action with no skill that still
 * carries the ally as its target info.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using ZenveVik.PathFinding;
using ZenveVik.Utils.BFS;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/WithMove")]
    public class GetAllyTargetsWithMoveNone : GetTargetsWithMove
    {
        protected override void GetSearchInfos()
        {
            BFSGridNode bfsGridNode = new BFSGridNode(nodeSkillable.GridNode, nodeSkillable.GetSize(), true);
            // The flood reaches a distance of 40 whatever movementRangeMax is, so the tile picked
            // for an ally may lie beyond this turn's reach; the walk back below trims it.
            bfsGridNode.distance = 40;
            bfsGridNode.AddConstraint(BFSGridNodeUtils.ConstraintWalkable);
            
            bfsGridNode.Calculate();
            
            IList<INodeControllable> allAllyActiveAlive = SearchINodeControllableFactory.GetAllAllyActiveAlive(
                    nodeSkillable.GetPlayer());
            INodeControllable nodeControllable = nodeSkillable as INodeControllable;
            if (nodeControllable != null)
            {
                // Drops the caster from the list so it never plans a move toward itself.
                allAllyActiveAlive.Remove(nodeControllable);
            }

            foreach (INodeControllable target in allAllyActiveAlive)
            {
                INodeDestroyable nodeDestroyable = target as INodeDestroyable;
                if (nodeDestroyable == null)
                {
                    continue;
                }
                
                float distMax = float.MaxValue;
                BFSData<GridNode> destination = null;
                
                // Compares each flooded tile against each tile the ally covers, by straight-line
                // distance. The strict < keeps the first tile found on a tie, and with no flooded
                // tile the ally is skipped.
                foreach (BFSData<GridNode> gridNode in bfsGridNode.GetNodesData())
                {
                    foreach (GridNode nodeTargetGrid in nodeDestroyable.GetGridNodes())
                    {
                        float dist = Vector3.Distance(nodeTargetGrid.Position, gridNode.node.Position);
                        if (dist < distMax)
                        {
                            distMax = dist;
                            destination = gridNode;
                        }
                    }
                }

                if (destination == null)
                {
                    continue;
                }

                SearchInfo searchInfo = new SearchInfo(destination, destination);
                searchInfo.targetDestroyableInfo = new TargetDestroyableInfo(nodeSkillable, nodeDestroyable);
                searchInfos.Add(searchInfo);
                
                // Units do not block the search, so the nearest tile is the ally's own tile, which
                // the walk back below leaves first. An ally next to the start leaves no tile to walk
                // back to: no path is built; the entry keeps a null path and is skipped later.
                if (destination.parentData != null)
                {
                    BFSData<GridNode> bfsDataOptimal = destination;
                    // The walk steps to the parent before testing, so the chosen tile is never the
                    // destination itself. Tiles the caster cannot stand on are passed over, and
                    // the first usable one with totalDistance within movementRangeMax ends the
                    // walk: with range 4, ancestors at 7 and 5 are passed and one at 3 is kept. If
                    // none qualifies, the walk stops at the search's root entry.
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

                    // The path runs between the chosen tile and the caster's current node, while
                    // the entry's destination still points at the ally's nearest tile.
                    searchInfo.path = new GridPath(bfsDataOptimal, nodeSkillable.GridNode);
                    // A caster that is not an INodeControllable gets the path without modifiers.
                    if (nodeControllable != null)
                    {
                        searchInfo.path.ApplyModifiers(nodeControllable.GetSeeker());
                    }
                }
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
                // No skill is attached, so the action is a pure move whose target info names the
                // ally.
                TargetAction targetAction = new TargetAction(null, searchInfo.targetDestroyableInfo);

                targetAction.AddMove(searchInfo.path, destination);
                targetActions.Add(targetAction);
            }
        }
    }
}
