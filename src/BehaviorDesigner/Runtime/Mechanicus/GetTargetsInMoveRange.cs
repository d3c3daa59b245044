/*
 * Plans a plain move to each tile the caster can reach within its movement range. The flood is
 * limited to movementRangeMax, and each flooded tile the caster may stand on gets a path.
 * GetTargetActions wraps each path in an action with no skill and no target.
 */
using BehaviorDesigner.Runtime.Tasks;
using ZenveVik.PathFinding;
using ZenveVik.Utils.BFS;
using Mechanicus.Dungeon.Helpers;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/WithMove")]
    public class GetTargetsInMoveRange : GetTargetsWithMove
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
                // Each path links the flooded tile with the caster's current node and gets the
                // movable's seeker modifiers.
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
                // targetDestroyableInfo stays null here because GetSearchInfos never sets it, so
                // every action is a bare move.
                TargetAction targetAction = new TargetAction(null, searchInfo.targetDestroyableInfo);

                targetAction.AddMove(searchInfo.path, destination);
                targetActions.Add(targetAction);
            }
        }
    }
}
