using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronDestroyer.
    /// </summary>
    [Serializable]
    public class NodeNecronDestroyerData : NodeNecronData<NodeNecronDestroyer, NecronDestroyer, NodeNecronDestroyerData> {
        /// <summary>
        /// Whether the weapon is ready to fire; a destroyer enters the battle loaded.
        /// </summary>
        public bool isWeaponLoaded = true;
    }
}
