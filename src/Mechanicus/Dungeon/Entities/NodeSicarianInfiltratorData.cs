/*
 * Troop data of the sicarian infiltrator; its only rule of its own is where its deployment cost is
 * read.
 */
using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeSicarianInfiltrator.
    /// </summary>
    [Serializable]
    public class NodeSicarianInfiltratorData : NodeTroopData<SicarianInfiltratorDataBase, NodeSicarianInfiltrator, SicarianInfiltrator, NodeSicarianInfiltratorData> {
        protected override int GetCognitionPointCostDeployment(SicarianInfiltratorDataBase baseData) {
            // A missing data asset gives a deployment cost of zero instead of failing.
            return baseData != null ? baseData.cognitionPointCostDeployment : 0;
        }
    }
}
