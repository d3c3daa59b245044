/*
 * Picks the action whose collectable target carries the most tactical points. The running best
 * starts at 0 and a candidate must beat it strictly, so targets worth 0 or less are never picked
 * and a tie keeps the earlier action.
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
    public class SelectBestCollectableTarget : SelectTarget
    {
        protected override void ChooseTarget () {
            int tacticalPoints = 0;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                TargetTacticalPointCollectableInfo targetTacticalPointCollectableInfo = targetAction.TargetCollectableInfo;
                if (targetTacticalPointCollectableInfo.GetTarget ().GetTacticalPoint () <= tacticalPoints)
                    continue;
                tacticalPoints = targetTacticalPointCollectableInfo.GetTarget ().GetTacticalPoint ();
                targetActionSelected = targetAction;
            }
        }
    }
}
