using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Sicarian infiltrator troop of the player.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeSicarianInfiltrator : NodeTroop<NodeSicarianInfiltratorData, SicarianInfiltrator, SicarianInfiltratorDataBase, NodeSicarianInfiltrator> {
    }
}
