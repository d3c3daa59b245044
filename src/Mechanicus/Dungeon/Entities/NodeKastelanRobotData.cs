/*
 * Battle data of the Kastelan robot troop: it takes the deployment cost in cognition points from
 * the robot's data asset, and 0 when there is none.
 */
using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeKastelanRobot.
    /// </summary>
    [Serializable]
    public class NodeKastelanRobotData : NodeTroopData<KastelanRobotDataBase, NodeKastelanRobot, KastelanRobot, NodeKastelanRobotData> {
        protected override int GetCognitionPointCostDeployment(KastelanRobotDataBase baseData) {
            return baseData != null ? baseData.cognitionPointCostDeployment : 0;
        }
    }
}
