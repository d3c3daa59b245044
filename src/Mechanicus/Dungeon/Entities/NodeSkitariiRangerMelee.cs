using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Skitarii ranger troop of the player, armed for close combat.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeSkitariiRangerMelee : NodeTroop<NodeSkitariiRangerMeleeData, SkitariiRangerMelee, SkitariiRangerMeleeDataBase, NodeSkitariiRangerMelee> {
    }
}
