/*
 * Troop data of the skitarii vanguard; its only rule of its own is where its deployment cost is
 * read.
 */
using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeSkitariiVanguard.
    /// </summary>
    [Serializable]
    public class NodeSkitariiVanguardData : NodeTroopData<SkitariiVanguardDataBase, NodeSkitariiVanguard, SkitariiVanguard, NodeSkitariiVanguardData> {
        protected override int GetCognitionPointCostDeployment(SkitariiVanguardDataBase baseData) {
            // A missing data asset gives a deployment cost of zero instead of failing.
            return baseData != null ? baseData.cognitionPointCostDeployment : 0;
        }
    }
}
