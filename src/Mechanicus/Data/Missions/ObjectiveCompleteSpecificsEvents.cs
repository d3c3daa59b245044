/*
 * Holds the events the objective places on the map and builds the two tasks ObjectiveDungeon asks
 * for: one that sets up those events, and one that checks their state, which
 * ObjectiveDungeon.GetState reads.
 */
using System;
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// Reached once every listed event placed on the map has ended.
    /// </summary>
    [Serializable]
    public class ObjectiveCompleteSpecificsEvents : ObjectiveDungeon
    {
        public List<DungeonEvent> dungeonEvents = new List<DungeonEvent>();

        public override List<DungeonEvent> GetEvents()
        {
            // Callers get a copy, so adding to or removing from it leaves the objective's own list
            // as it is; a null list gives an empty one.
            return this.dungeonEvents != null ? new List<DungeonEvent>(this.dungeonEvents) : new List<DungeonEvent>();
        }

        public override ITaskExploSetupEventObjective GetTaskEvent()
        {
            return new TaskExploEventCustomEvents(this.dungeonEvents);
        }

        public override ITaskExploObjectiveCheckState GetTaskCheckState()
        {
            return new TaskExploCompleteSpecificsEventsCheckState(this);
        }
    }
}
