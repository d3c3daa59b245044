using System.Collections.Generic;
using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// The C'tan shard: a towering necron god bound to the tomb. It only moves onto the move tiles
    /// placed around its room, and acts once it has been activated.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronCtan : NodeNecron<NodeNecronCtanData, NecronCtan, NodeNecronCtan> {
        /// <summary>
        /// The markers of the tiles the C'tan may move onto.
        /// </summary>
        public List<NodeNecronCtanMoveNodePosition> movePositionTiles = new List<NodeNecronCtanMoveNodePosition>();
    }
}
