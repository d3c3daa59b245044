using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Sicarian rustalker troop of the player.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeSicarianRustalker : NodeTroop<NodeSicarianRustalkerData, SicarianRustalker, SicarianRustalkerDataBase, NodeSicarianRustalker> {
    }
}
