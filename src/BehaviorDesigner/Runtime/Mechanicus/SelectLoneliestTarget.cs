/*
 * Picks the action whose target lies farthest from the average center of all listed targets,
 * preferring a target that stands apart from the group. For targets at x = 0, 0 and 6 the average
 * is 2, giving distances 2, 2 and 4, so the one at 6 is picked.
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
    public class SelectLoneliestTarget : SelectTarget
    {
        protected override void ChooseTarget () {
            float distance = 0f;
            Vector3 average = new Vector3 (0f, 0f, 0f);
            float nbITargetAction = 0f;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                average += targetAction.TargetDestroyableInfo.GetTarget ().GetCenterPosition ();
                nbITargetAction++;
            }
            // With an empty list the loop below has no items, so the selection is left unchanged.
            average /= nbITargetAction;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                float cost = Vector3.Distance (average, targetAction.TargetDestroyableInfo.GetTarget ().GetCenterPosition ());
                if (cost < distance)
                    continue;
                distance = cost;
                targetActionSelected = targetAction;
            }
        }
    }
}
