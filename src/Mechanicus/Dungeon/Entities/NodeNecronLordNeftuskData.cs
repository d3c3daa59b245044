using System;
using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronLordNeftusk.
    /// </summary>
    [Serializable]
    public class NodeNecronLordNeftuskData : NodeNecronData<NodeNecronLordNeftusk, NecronLordNeftusk, NodeNecronLordNeftuskData> {
        /// <summary>
        /// False while the lord is away from the battlefield; it enters the battle on it.
        /// </summary>
        [SerializeField]
        private bool isInBattleField = true;

        public bool IsInBattleField {
            get { return isInBattleField; }
            set { isInBattleField = value; }
        }
    }
}
