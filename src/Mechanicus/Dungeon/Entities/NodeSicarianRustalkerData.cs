/*
 * Troop data of the sicarian rustalker; its only rule of its own is where its deployment cost is
 * read.
 */
using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeSicarianRustalker.
    /// </summary>
    [Serializable]
    public class NodeSicarianRustalkerData : NodeTroopData<SicarianRustalkerDataBase, NodeSicarianRustalker, SicarianRustalker, NodeSicarianRustalkerData> {
        protected override int GetCognitionPointCostDeployment(SicarianRustalkerDataBase baseData) {
            // A missing data asset gives a deployment cost of zero instead of failing.
            return baseData != null ? baseData.cognitionPointCostDeployment : 0;
        }
    }
}
