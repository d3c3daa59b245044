using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Necron lord Ekropis: stays inactive behind its sarcophagi and vargards until it is hit or none
    /// of them is left.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronLordEkropis : NodeNecron<NodeNecronLordEkropisData, NecronLordEkropis, NodeNecronLordEkropis> {
    }
}
