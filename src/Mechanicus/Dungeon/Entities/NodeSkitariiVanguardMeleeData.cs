/*
 * Troop data of the close-combat skitarii vanguard; its only rule of its own is where its
 * deployment cost is read from.
 */
using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeSkitariiVanguardMelee.
    /// </summary>
    [Serializable]
    public class NodeSkitariiVanguardMeleeData : NodeTroopData<SkitariiVanguardMeleeDataBase, NodeSkitariiVanguardMelee, SkitariiVanguardMelee, NodeSkitariiVanguardMeleeData> {
        protected override int GetCognitionPointCostDeployment(SkitariiVanguardMeleeDataBase baseData) {
            // A missing data asset gives a deployment cost of zero instead of failing.
            return baseData != null ? baseData.cognitionPointCostDeployment : 0;
        }
    }
}
