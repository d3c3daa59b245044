using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Kastelan robot troop of the player; its protocols can be reset by a techpriest's
    /// algorithm.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeKastelanRobot : NodeTroop<NodeKastelanRobotData, KastelanRobot, KastelanRobotDataBase, NodeKastelanRobot> {
    }
}
