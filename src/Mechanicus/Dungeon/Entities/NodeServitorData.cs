using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a servitor troop; the name is a localization key.
    /// </summary>
    [Serializable]
    public class NodeServitorData : NodeTroopData<ServitorDataBase, NodeServitor, Servitor, NodeServitorData> {
        protected override int GetCognitionPointCostDeployment(ServitorDataBase baseData) {
            return baseData.cognitionPointCostDeployment;
        }
    }
}
