using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Necron deathmark: a sniper that can watch over the battlefield instead of acting.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronDeathMark : NodeNecron<NodeNecronDeathMarkData, NecronDeathMark, NodeNecronDeathMark> {
    }
}
