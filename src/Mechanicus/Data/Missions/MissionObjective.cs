using System;
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// An objective of a mission with the rewards it gives.
    /// </summary>
    [Serializable]
    public class MissionObjective
    {
        public ObjectiveDungeon objective;
        public List<MissionReward> rewards = new List<MissionReward>();

        public ObjectiveDungeon GetObjective()
        {
            return this.objective;
        }

        /// <summary>
        /// The events the objective places on the map; empty without objective.
        /// </summary>
        public List<DungeonEvent> GetEvents()
        {
            return this.objective != null ? this.objective.GetEvents() : new List<DungeonEvent>();
        }
    }
}
