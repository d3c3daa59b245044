/*
 * Averages the center positions of every listed action's target, then selects the action whose
 * target is farthest from that average, with equal distances passing the pick to the later action.
 * Two targets always tie, each being half their gap from the mean, so the second one is picked.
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
    public class SelectLoneliestTargetFromAll : SelectTarget {
        protected override void ChooseTarget () {

            float distance = 0f;
            Vector3 average = new Vector3 (0f, 0f, 0f);
            float nbITargetAction = 0f;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                average += targetAction.TargetDestroyableInfo.GetTarget ().GetCenterPosition ();
                nbITargetAction++;
            }
            // An empty list gives the loop below nothing to visit, so no action is selected.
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
