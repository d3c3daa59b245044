/*
 * Finds tiles from which the skill could hit the target already chosen in sharedTargetAction. It
 * floods all around the target's node out to the maximum of the skill's area range. For each
 * walkable flooded tile the caster may stand on, it searches from that tile facing the target's
 * center, restricted to that one target. Each hit becomes an action with the skill and a move to
 * that tile without a path.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using ZenveVik.PathFinding;
using ZenveVik.Utils.BFS;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/InRange")]
    public class GetTargetsInRangeSkillAllTiles : GetTargetsInRange
    {
        public SharedTargetAction sharedTargetAction;
        public bool checkGridNode;

        protected override void GetTargetActions()
        {
            // With no chosen action nothing is added, and the inherited OnUpdate then fails if the
            // list is empty.
            if (sharedTargetAction.Value == null)
            {
                return;
            }
            INodeDestroyable nodeDestroyableTarget = sharedTargetAction.Value.TargetDestroyableInfo.GetTarget();
            //calculate tiles to go then for each find target then do the same thing as the input for that tile
            
            BFSGridNode bfsGridNode = new BFSGridNode(nodeDestroyableTarget.GridNode, nodeSkillable.GetSize(), true);
            // No walkable constraint is added to this flood, so it can include blocked tiles; the
            // loop below filters them out.
            bfsGridNode.algorithm = BFSGridNode.ALGO.ALLAROUND;
            bfsGridNode.distance = skill.Get<global::Mechanicus.Dungeon.Data.Skills.SkillBehaviourTarget>()
                .GetDefaultInfo().GetAreaRange().GetRange().Max;
            bfsGridNode.Calculate();
            
            

            TargetDestroyableSearch targetDestroyableSearch = new TargetDestroyableSearch(nodeSkillable,
                skill.Get<global::Mechanicus.Dungeon.Data.Skills.SkillBehaviourTarget>().GetDefaultInfo());
            foreach (ZenveVik.Utils.BFS.BFSData<GridNode> gridNode in bfsGridNode.GetNodesData())
            {
                if (!gridNode.node.Walkable)
                {
                    continue;
                }
                if (!SearchNodeConstraints.CanGoOnGridNode(nodeSkillable, gridNode.node))
                {
                    continue;
                }

                // The filters are set again for every tile because the single search object is
                // reused.
                targetDestroyableSearch.SetOnlyTarget(nodeDestroyableTarget);
                targetDestroyableSearch.SetOrigin(gridNode.node);
                targetDestroyableSearch.SetLookAt(nodeDestroyableTarget.GetCenterPosition());
                targetDestroyableSearch.SearchTarget();
                foreach (TargetDestroyableInfo destroyableInfo in targetDestroyableSearch.GetTargets())
                {
                    TargetAction targetAction = new TargetAction(skill, destroyableInfo);
                    targetAction.AddMove(null, gridNode);
                    targetActions.Add(targetAction);
                }
            }
            
        }
    }
}
