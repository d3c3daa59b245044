using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Heavy necron destroyer: like the destroyer, its weapon has to be loaded before it can fire.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronDestroyerHeavy : NodeNecron<NodeNecronDestroyerHeavyData, NecronDestroyerHeavy, NodeNecronDestroyerHeavy> {
    }
}
