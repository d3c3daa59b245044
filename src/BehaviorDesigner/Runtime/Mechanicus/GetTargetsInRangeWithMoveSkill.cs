/*
 * Supplies the tiles for the inherited GetTargetActions: it floods walkable tiles from the caster
 * up to movementRangeMax and stores a path for each tile the caster may stand on. The base class
 * then searches the skill's targets from every stored tile and pairs each target with the move
 * there.
 */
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
    public class GetTargetsInRangeWithMoveSkill : GetTargetsWithMove
    {
        protected override void GetSearchInfos()
        {
            BFSGridNode bfsGridNode = new BFSGridNode(nodeSkillable.GridNode, nodeSkillable.GetSize(), true);
            bfsGridNode.distance = movementRangeMax * 1f;
            bfsGridNode.returnStart = true;
            bfsGridNode.AddConstraint(BFSGridNodeUtils.ConstraintWalkable);
            bfsGridNode.Calculate();

            foreach (BFSData<GridNode> bfsData in bfsGridNode.GetNodesData())
            {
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
    }
}
