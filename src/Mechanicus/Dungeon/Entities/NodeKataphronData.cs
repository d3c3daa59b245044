/*
 * Battle data of the Kataphron troop: its deployment cost in cognition points comes from the
 * Kataphron data asset, and is 0 without one.
 */
using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeKataphron.
    /// </summary>
    [Serializable]
    public class NodeKataphronData : NodeTroopData<KataphronDataBase, NodeKataphron, Kataphron, NodeKataphronData> {
        protected override int GetCognitionPointCostDeployment(KataphronDataBase baseData) {
            return baseData != null ? baseData.cognitionPointCostDeployment : 0;
        }
    }
}
