using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Servitor troop of the player; it is destroyed for good when killed.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeServitor : NodeTroop<NodeServitorData, Servitor, ServitorDataBase, NodeServitor> {
    }
}
