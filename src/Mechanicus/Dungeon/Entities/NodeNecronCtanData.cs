using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronCtan.
    /// </summary>
    [Serializable]
    public class NodeNecronCtanData : NodeNecronData<NodeNecronCtan, NecronCtan, NodeNecronCtanData> {
        /// <summary>
        /// Set once the C'tan has woken up and acts in the battle.
        /// </summary>
        public bool isActivated;
    }
}
