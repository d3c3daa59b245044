using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Necron warrior; the rank and file of the tomb's armies.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronWarrior : NodeNecron<NodeNecronWarriorData, NecronWarrior, NodeNecronWarrior> {
    }
}
