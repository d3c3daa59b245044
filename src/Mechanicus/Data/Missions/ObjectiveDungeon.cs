using System;
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// Objective of an expedition: it places its events on the map when the dungeon is set up, and
    /// tells whether it is reached.
    /// </summary>
    [Serializable]
    public abstract class ObjectiveDungeon : Objective
    {
        /// <summary>
        /// The events the objective places on the map.
        /// </summary>
        public virtual List<DungeonEvent> GetEvents()
        {
            return new List<DungeonEvent>();
        }

        /// <summary>
        /// Task placing the events of the objective on the map of the mission.
        /// </summary>
        public abstract ITaskExploSetupEventObjective GetTaskEvent();

        /// <summary>
        /// Task telling where the objective stands.
        /// </summary>
        public abstract ITaskExploObjectiveCheckState GetTaskCheckState();

        public STATE GetState()
        {
            ITaskExploObjectiveCheckState task = GetTaskCheckState();
            return task != null ? task.GetState() : STATE.IN_PROGRESS;
        }
    }
}
