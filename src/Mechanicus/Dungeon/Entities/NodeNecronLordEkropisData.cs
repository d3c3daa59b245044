using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronLordEkropis.
    /// </summary>
    [Serializable]
    public class NodeNecronLordEkropisData : NodeNecronData<NodeNecronLordEkropis, NecronLordEkropis, NodeNecronLordEkropisData> {
        /// <summary>
        /// Set once the lord has taken a hit; it then acts whatever still guards it.
        /// </summary>
        public bool hasBeenHit;
    }
}
