/*
 * Plans moves to each tile the caster can reach this turn and, from each tile, to the collectables
 * its skill could then hit. GetSearchInfos floods walkable tiles up to movementRangeMax and stores
 * a path for each tile the caster may stand on. GetTargetActions re-aims one collectable search at
 * every such tile and pairs each target found with the move there.
 */
using BehaviorDesigner.Runtime.Tasks;
using ZenveVik.PathFinding;
using ZenveVik.Utils.BFS;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/WithMove")]
    public class GetTargetsCollectableInRangeWithMoveSkill : GetTargetsWithMove
    {
        protected override void GetSearchInfos()
        {
            BFSGridNode bfsGridNode = new BFSGridNode(nodeSkillable.GridNode, nodeSkillable.GetSize(), true);
            // Limiting the flood to movementRangeMax keeps every stored tile within one turn's
            // move, so no walk back is needed. A caster with no move skill gets range 0.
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

        protected override void GetTargetActions()
        {
            // A caster that is not an INodeHacker adds no actions, even when tiles were found.
            INodeHacker nodeHacker = nodeSkillable as INodeHacker;
            if (nodeHacker == null)
            {
                return;
            }
            TargetTacticalPointCollectableSearch targetDestroyableSearch = new TargetTacticalPointCollectableSearch(nodeHacker,
                skill.Get<global::Mechanicus.Dungeon.Data.Skills.SkillBehaviourTarget>().GetDefaultInfo());
            // The same search object is reused: origin and look-at are reset before each
            // SearchTarget, and its results are read before the next tile replaces them.
            foreach (SearchInfo searchInfo in searchInfos)
            {
                if (searchInfo.path == null)
                {
                    continue;
                }
                
                targetDestroyableSearch.SetLookAt(searchInfo.LookAt.node.Position);
                targetDestroyableSearch.SetOrigin(searchInfo.destination.node);
                targetDestroyableSearch.SearchTarget();
                foreach (TargetTacticalPointCollectableInfo destroyableInfo in targetDestroyableSearch.GetTargets())
                {
                    TargetAction targetAction = new TargetAction(skill, destroyableInfo);
                    targetAction.AddMove(searchInfo.path, searchInfo.destination);
                    targetActions.Add(targetAction);
                }
            }
        }
    }
}
