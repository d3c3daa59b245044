using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronDeathMark.
    /// </summary>
    [Serializable]
    public class NodeNecronDeathMarkData : NodeNecronData<NodeNecronDeathMark, NecronDeathMark, NodeNecronDeathMarkData> {
        /// <summary>
        /// Set while the deathmark watches over the battlefield; it then keeps its facing.
        /// </summary>
        public bool overwatch;
    }
}
