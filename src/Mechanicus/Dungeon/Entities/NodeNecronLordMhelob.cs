using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Necron lord Mhelob: acts once it has been activated.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronLordMhelob : NodeNecron<NodeNecronLordMhelobData, NecronLordMhelob, NodeNecronLordMhelob> {
    }
}
