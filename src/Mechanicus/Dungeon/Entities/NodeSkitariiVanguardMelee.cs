using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Skitarii vanguard troop of the player, armed for close combat.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeSkitariiVanguardMelee : NodeTroop<NodeSkitariiVanguardMeleeData, SkitariiVanguardMelee, SkitariiVanguardMeleeDataBase, NodeSkitariiVanguardMelee> {
    }
}
