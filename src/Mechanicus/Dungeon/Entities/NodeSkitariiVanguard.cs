using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Skitarii vanguard troop of the player.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeSkitariiVanguard : NodeTroop<NodeSkitariiVanguardData, SkitariiVanguard, SkitariiVanguardDataBase, NodeSkitariiVanguard> {
    }
}
