/*
 * Plans a move followed by a cone skill. GetSearchInfos floods the walkable squares within
 * movementRangeMax of the unit. Each square the unit may stand on becomes both destination and
 * facing, with a smoothed grid path to it. GetTargetActions then, from each reachable square,
 * tries 20 facings 18 degrees apart and runs the skill's default target search for each. It
 * rejects any facing that would hit a unit sharing the caster's faction type, and keeps the one
 * facing that hits the most others as a single TargetAction with its move attached.
 */
using BehaviorDesigner.Runtime.Tasks;
using ZenveVik.PathFinding;
using ZenveVik.Utils.BFS;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;
using Mechanicus.Dungeon.Data.Skills;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/WithMove")]
    public class GetTargetsInRangeWithMoveSkillCone : GetTargetsWithMove
    {
        protected override void GetSearchInfos ()
        {
            // returnStart = true keeps the unit's current square among the results, so casting
            // without moving is weighed too; the flood reach is the move range taken as a float.
            BFSGridNode bfsNode = new BFSGridNode (nodeSkillable.GridNode, nodeSkillable.GetSize (), true) { distance = movementRangeMax * 1f, returnStart = true };
            bfsNode.AddConstraint (BFSGridNodeUtils.ConstraintWalkable);
            bfsNode.Calculate ();
            foreach (BFSData<GridNode> nodeData in bfsNode.GetNodesData ()) {
                // Squares the unit can't stand on are dropped before any path is built for them.
                if (!SearchNodeConstraints.CanGoOnGridNode (nodeSkillable, nodeData.node))
                    continue;
                SearchInfo searchInfo = new SearchInfo (lookAt: nodeData, destination: nodeData);
                // The path links the flood entry back to the unit's own square and is then
                // adjusted by the unit's seeker modifiers.
                searchInfo.path = new GridPath (nodeData, nodeSkillable.GridNode);
                searchInfo.path.ApplyModifiers (nodeMoveable.GetSeeker ());
                searchInfos.Add (searchInfo);
            }
        }
        protected override void GetTargetActions () {
            TargetDestroyableSearch bestSearch = null;
            int targetCount = 0;
            Vector3 bestLookAt = nodeSkillable.GetCenterPosition ();
            SearchInfo bestSearchInfo = null;
            foreach (SearchInfo searchInfo in searchInfos) {
                if (searchInfo.path == null)
                    continue;
                // The cone is measured from the destination square plus the unit's center offset,
                // i.e. from where the unit's center will stand after the move.
                Vector3 from = searchInfo.destination.node.Position + nodeSkillable.Get ().GetCenterOffset ();
                // 20 steps of 18 degrees about the vertical axis cover a full turn: step 0 aims
                // along +x from the origin, and step 10 aims along -x.
                for (int i = 0; i < 20; i++) {
                    TargetDestroyableSearch targetSearch = new TargetDestroyableSearch (nodeSkillable, skill.Get<global::Mechanicus.Dungeon.Data.Skills.SkillBehaviourTarget> ().GetDefaultInfo ());
                    // The caster is excluded so it never counts itself as a target.
                    targetSearch.AddExcludedTarget (nodeSkillable as INodeDestroyable);
                    Vector3 lookAt = from;
                    lookAt.x += 1f;
                    Vector3 vector3 = lookAt - from;
                    vector3 = Quaternion.Euler (0f, 18f * i, 0f) * vector3;
                    lookAt = vector3 + from;
                    targetSearch.SetLookAt (lookAt);
                    targetSearch.SetOrigin (searchInfo.destination.node);
                    targetSearch.SearchTarget (false);
                    int count = 0;
                    int enemyCount = 0;
                    foreach (TargetDestroyableInfo targetDestroyableInfo in targetSearch.GetTargets ()) {
                        // Any target whose faction type equals the caster's counts as friendly;
                        // every other target counts as an enemy.
                        if (nodeSkillable.GetPlayer ().Faction.type == targetDestroyableInfo.GetTarget ().GetPlayer ().Faction.type) {
                            count++;
                        } else {
                            enemyCount++;
                        }
                    }
                    // A single friendly hit disqualifies this facing, however many enemies it
                    // would also hit.
                    if (count > 0)
                        continue;
                    // The strict comparison keeps the earlier facing on ties, and because
                    // targetCount starts at 0 a facing that hits no enemies never wins.
                    if (enemyCount > targetCount) {
                        targetCount = enemyCount;
                        bestSearch = targetSearch;
                        bestLookAt = lookAt;
                        bestSearchInfo = searchInfo;
                    }
                }
            }
            // No facing hit an enemy without also hitting a friend, so no action is added.
            if (bestSearch == null)
                return;
            TargetAction targetAction = new TargetAction (skill, bestSearch, lookAt: bestLookAt);
            targetAction.AddMove (bestSearchInfo.path, bestSearchInfo.destination);
            targetActions.Add (targetAction);
        }
    }
}
