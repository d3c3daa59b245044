using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronDestroyerHeavy.
    /// </summary>
    [Serializable]
    public class NodeNecronDestroyerHeavyData : NodeNecronData<NodeNecronDestroyerHeavy, NecronDestroyerHeavy, NodeNecronDestroyerHeavyData> {
        /// <summary>
        /// Whether the weapon is ready to fire; a destroyer enters the battle loaded.
        /// </summary>
        public bool isWeaponLoaded = true;
    }
}
