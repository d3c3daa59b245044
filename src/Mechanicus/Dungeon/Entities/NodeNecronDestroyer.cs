using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Necron destroyer: its heavy weapon has to be loaded before it can fire.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronDestroyer : NodeNecron<NodeNecronDestroyerData, NecronDestroyer, NodeNecronDestroyer> {
    }
}
