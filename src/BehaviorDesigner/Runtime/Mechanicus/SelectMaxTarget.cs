/*
 * Picks the action with the most entries in TargetInfos, skipping actions whose list is null. The
 * count must beat the running best strictly, starting from 0, so actions with empty lists are
 * never chosen and ties keep the earlier action.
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
    public class SelectMaxTarget : SelectTarget
    {
        protected override void ChooseTarget () {
            int max = 0;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                if (targetAction.TargetInfos == null)
                    continue;
                int value = targetAction.TargetInfos.Count;
                if (max >= value)
                    continue;
                max = value;
                targetActionSelected = targetAction;
            }
        }
    }
}
