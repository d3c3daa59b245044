using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronLordMhelob.
    /// </summary>
    [Serializable]
    public class NodeNecronLordMhelobData : NodeNecronData<NodeNecronLordMhelob, NecronLordMhelob, NodeNecronLordMhelobData> {
        /// <summary>
        /// Set once the lord has woken up and acts in the battle.
        /// </summary>
        public bool isActivated;
    }
}
