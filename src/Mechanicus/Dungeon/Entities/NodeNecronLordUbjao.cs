using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Necron lord Ubjao: acts once it has been activated.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronLordUbjao : NodeNecron<NodeNecronLordUbjaoData, NecronLordUbjao, NodeNecronLordUbjao> {
    }
}
