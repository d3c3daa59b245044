/*
 * Works in two passes. The first finds the target whose center is farthest from the unit. The
 * second looks at the actions against that same target that have a destination and picks the one
 * whose destination square is nearest the unit's center. Distances are straight-line, and in both
 * passes a tie lets the later action replace the pick.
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
    public class SelectFurthestTargetAndClosestMove : SelectTarget
    {
        protected override void ChooseTarget () {
            float distance = 0f;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                float cost = Vector3.Distance (nodeSkillable.GetCenterPosition (), targetAction.TargetDestroyableInfo.GetTarget().GetCenterPosition ());
                if (cost < distance)
                    continue;
                distance = cost;
                targetActionSelected = targetAction;
            }
            // The second pass runs only when the shared variable sharedTargetActionSelected
            // exists; targets are matched by reference.
            if (sharedTargetActionSelected == null)
                return;
            distance = float.MaxValue;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                if (targetAction.TargetDestroyableInfo.GetTarget () != targetActionSelected.TargetDestroyableInfo.GetTarget ())
                    continue;
                if (targetAction.Destination == null)
                    continue;
                float cost = Vector3.Distance (targetAction.Destination.node.Position, nodeSkillable.GetCenterPosition ());
                if (cost > distance)
                    continue;
                distance = cost;
                targetActionSelected = targetAction;
            }
        }
    }
}
