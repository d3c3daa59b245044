/*
 * Picks the action whose target's center is nearest the unit's center in straight-line distance.
 * Ties go to the later action because only strictly larger distances are skipped, and an empty
 * list leaves the selection untouched.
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
    public class SelectClosestTarget : SelectTarget
    {
        protected override void ChooseTarget () {
            float distance = float.MaxValue;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                float cost = Vector3.Distance (nodeSkillable.GetCenterPosition (), targetAction.GetTarget ().GetCenterPosition ());
                if (cost > distance)
                    continue;
                distance = cost;
                targetActionSelected = targetAction;
            }
        }
    }
}
