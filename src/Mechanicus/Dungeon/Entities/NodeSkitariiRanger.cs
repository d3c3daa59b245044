using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Skitarii ranger troop of the player.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeSkitariiRanger : NodeTroop<NodeSkitariiRangerData, SkitariiRanger, SkitariiRangerDataBase, NodeSkitariiRanger> {
    }
}
