/*
 * Picks the action whose destroyable target's center lies farthest from the unit's center. The
 * running best starts at 0 and only smaller distances are skipped, so the first action is always
 * taken and a tie passes to the later action.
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
    public class SelectFurthestTarget : SelectTarget
    {
        protected override void ChooseTarget () {
            float distance = 0f;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                float cost = Vector3.Distance (nodeSkillable.GetCenterPosition (), targetAction.TargetDestroyableInfo.GetTarget().GetCenterPosition());
                if (cost < distance)
                    continue;
                distance = cost;
                targetActionSelected = targetAction;
            }
        }
    }
}
