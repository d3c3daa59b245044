/*
 * Chooses the target whose center is farthest from the unit, then the action against it whose
 * destination keeps the greatest distance to that target. Each candidate's cost starts from the
 * distance to the target's main GridNode and is lowered to the nearest square in GetGridNodes.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Data.Entities;
using ZenveVik.PathFinding;

using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus

{
    [TaskCategory("Mechanicus/Select")]
    public class SelectFurthestTargetMaxMoveRange : SelectTarget
    {
        protected override void ChooseTarget () {
            float distance = 0f;
            INode lastTarget = null;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                float cost = Vector3.Distance (nodeSkillable.GetCenterPosition (), targetAction.TargetDestroyableInfo.GetTarget().GetCenterPosition());
                if (cost < distance)
                    continue;
                distance = cost;
                targetActionSelected = targetAction;
                lastTarget = targetAction.GetTarget ();
            }
            if (sharedTargetActionSelected == null)
                return;
            // The reset to 0 lets the first matching action always set the value; with
            // destinations whose nearest squares are 1.4 and 3.0 away, the 3.0 action ends up
            // selected, and ties go to the later action.
            distance = 0f;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                if (targetAction.TargetDestroyableInfo.GetTarget () != lastTarget)
                    continue;
                float cost = Vector3.Distance (targetAction.Destination.node.Position, targetAction.TargetDestroyableInfo.GetTarget ().GridNode.Position);
                foreach (GridNode node in targetAction.TargetDestroyableInfo.GetTarget ().GetGridNodes ()) {
                    // Keep the distance to the nearest square from GetGridNodes.
                    cost = Mathf.Min (cost, Vector3.Distance (targetAction.Destination.node.Position, node.Position));
                    if (cost < distance)
                        continue;
                }
                if (cost < distance)
                    continue;
                distance = cost;
                targetActionSelected = targetAction;
            }
        }
    }
}
