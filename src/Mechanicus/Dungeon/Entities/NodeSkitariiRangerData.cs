/*
 * Troop data of the skitarii ranger; its only rule of its own is where its deployment cost is
 * read.
 */
using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeSkitariiRanger.
    /// </summary>
    [Serializable]
    public class NodeSkitariiRangerData : NodeTroopData<SkitariiRangerDataBase, NodeSkitariiRanger, SkitariiRanger, NodeSkitariiRangerData> {
        protected override int GetCognitionPointCostDeployment(SkitariiRangerDataBase baseData) {
            // A missing data asset gives a deployment cost of zero instead of failing.
            return baseData != null ? baseData.cognitionPointCostDeployment : 0;
        }
    }
}
