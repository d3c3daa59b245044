/*
 * Troop data of the close-combat skitarii ranger; its only rule of its own is where its deployment
 * cost is read.
 */
using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeSkitariiRangerMelee.
    /// </summary>
    [Serializable]
    public class NodeSkitariiRangerMeleeData : NodeTroopData<SkitariiRangerMeleeDataBase, NodeSkitariiRangerMelee, SkitariiRangerMelee, NodeSkitariiRangerMeleeData> {
        protected override int GetCognitionPointCostDeployment(SkitariiRangerMeleeDataBase baseData) {
            // A missing data asset gives a deployment cost of zero instead of failing.
            return baseData != null ? baseData.cognitionPointCostDeployment : 0;
        }
    }
}
