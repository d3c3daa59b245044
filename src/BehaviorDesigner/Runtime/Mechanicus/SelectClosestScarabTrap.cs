/*
 * Picks the action whose scarab-trap node lies nearest, in straight-line distance, to the unit's
 * center. Only larger distances are skipped, so an equal distance replaces the current pick and
 * the last of several tied actions wins.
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
    public class SelectClosestScarabTrap : SelectTarget
    {
        protected override void ChooseTarget () {
            float distance = float.MaxValue;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                float cost = Vector3.Distance (nodeSkillable.GetCenterPosition (), targetAction.TargetNodeScarabsTrapInfo.GetTarget ().Node.Position);
                if (cost > distance)
                    continue;
                distance = cost;
                targetActionSelected = targetAction;
            }
        }
    }
}
