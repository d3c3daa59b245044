using System;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Config;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a scarab swarm. The swarm's health is shared by its scarabs, scarabHealth
    /// each: with 10 per scarab, 25 health keeps three scarabs alive.
    /// </summary>
    [Serializable]
    public class NodeScarabsData : NodeNecronData<NodeScarabs, NecronScarabs, NodeScarabsData> {

        public int scarabHealth = 1;

        /// <summary>
        /// The health of the asset is the health of a full swarm, split between its scarabs.
        /// </summary>
        public override void Setup(NecronScarabs entity) {
            base.Setup(entity);
            int fullHealth = life.GetRawMax(EntityLife.TYPE.HEALTH);
            scarabHealth = Mathf.Max(1, Mathf.CeilToInt(fullHealth / (float) BattleGameplayConfig.NB_MAX_SCARABS));
        }
    }
}
