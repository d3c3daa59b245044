using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronLordUbjao.
    /// </summary>
    [Serializable]
    public class NodeNecronLordUbjaoData : NodeNecronData<NodeNecronLordUbjao, NecronLordUbjao, NodeNecronLordUbjaoData> {
        /// <summary>
        /// Set once the lord has woken up and acts in the battle.
        /// </summary>
        public bool isActivated;
    }
}
