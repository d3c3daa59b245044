using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Necron lord commanding the tomb; when it falls, the living metal it raised settles back.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronLord : NodeNecron<NodeNecronLordData, NecronLord, NodeNecronLord> {
    }
}
