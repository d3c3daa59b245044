/*
 * Finds the destroyable target with the most HEALTH, then among actions against it picks the one
 * whose destination keeps the largest distance to that target. That distance is taken to the
 * nearest of the target's main GridNode and each square in GetGridNodes.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Data.Entities;
using ZenveVik.PathFinding;

using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus

{
    [TaskCategory ("Mechanicus/Select")]
    public class SelectHighestLifeTargetMaxMoveRange : SelectTarget {
        protected override void ChooseTarget () {
            INodeDestroyable bestTarget = null;
            int life = int.MinValue;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                int value = targetAction.TargetDestroyableInfo.GetTarget ().GetLife ().Get (EntityLife.TYPE.HEALTH);
                if (value < life)
                    continue;
                life = value;
                bestTarget = targetAction.TargetDestroyableInfo.GetTarget ();
            }
            // Only this pass assigns targetActionSelected, since the first pass records just
            // bestTarget; ties go to the later action, and an empty list leaves bestTarget null
            // and selects nothing.
            float distance = 0f;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                if (targetAction.TargetDestroyableInfo.GetTarget () != bestTarget)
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
