/*
 * Chooses a retreat move away from enemy NodeTechpriest units. If the nearest techpriest is
 * already farther than maxRange from the unit's center, it clears the selection and stops.
 * Otherwise it picks the action whose destination lies farthest from its own nearest techpriest,
 * and a tie keeps the earlier action.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Entities;
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using ZenveVik.PathFinding;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus {
    [TaskCategory ("Mechanicus/Select")]
    public class SelectEscapeTechpriestTarget : SelectTarget {
        public int maxRange = 5;
        protected override void ChooseTarget () {
            if (GetMinDistanceToTechpriest (nodeSkillable.GetCenterPosition ()) > maxRange) {
                targetActionSelected = null;
                return;
            }
            float distance = 0f;
            foreach (TargetAction targetAction in sharedTargetActions.Value) {
                float cost = GetMinDistanceToTechpriest (targetAction.Destination.node.Position);
                if (cost <= distance)
                    continue;
                distance = cost;
                targetActionSelected = targetAction;
            }
        }
        /// <summary>
        /// Returns float.MaxValue when no active living enemy is a techpriest; that value exceeds
        /// maxRange, so the selection is cleared.
        /// </summary>
        float GetMinDistanceToTechpriest (Vector3 position) {
            IList<INodeControllable> enemyList = SearchINodeControllableFactory.GetAllEnemyActiveAlive (nodeSkillable.GetPlayer ());
            float distance = float.MaxValue;
            foreach (INodeControllable iNodeControllable in enemyList) {
                if (!(iNodeControllable is NodeTechpriest))
                    continue;
                float cost = Vector3.Distance (iNodeControllable.Position, position);
                if (cost < distance)
                    distance = cost;
            }
            return distance;
        }
    }
}
