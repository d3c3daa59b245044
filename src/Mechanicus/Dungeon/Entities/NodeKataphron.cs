using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Kataphron breacher troop of the player.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeKataphron : NodeTroop<NodeKataphronData, Kataphron, KataphronDataBase, NodeKataphron> {
    }
}
