/*
 * Picks the action whose destination entry stores the smallest totalDistance. Equal values replace
 * the earlier pick, so the last of tied actions is chosen.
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
    public class SelectClosestTargetWithMove : SelectTarget
    {
        protected override void ChooseTarget () {
            float distance = float.MaxValue;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                if (targetAction.Destination.totalDistance > distance)
                    continue;
                distance = targetAction.Destination.totalDistance;
                targetActionSelected = targetAction;
            }
        }
    }
}
