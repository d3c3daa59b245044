using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Necron lord Neftusk: can leave the battlefield and come back to it.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronLordNeftusk : NodeNecron<NodeNecronLordNeftuskData, NecronLordNeftusk, NodeNecronLordNeftusk> {
    }
}
