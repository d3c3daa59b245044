/*
 * Decides whether a complete-specific-events objective is met by checking the map's event nodes.
 * Execute does nothing, and the state is read only through the explicit interface method. Nodes
 * whose dungeon event is not listed by the objective are ignored.
 */
using System;
using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskExploCompleteSpecificsEventsCheckState : TaskExploObjective<ObjectiveCompleteSpecificsEvents>, ITaskExploObjectiveCheckState {
        // ##################################################################################################################
        public TaskExploCompleteSpecificsEventsCheckState(ObjectiveCompleteSpecificsEvents objective) : base(objective) { }

        // ##################################################################################################################
        public override IEnumerator Execute() {
            yield break;
        }

        // ##################################################################################################################
        Objective.STATE ITaskExploObjectiveCheckState.GetState() {
            // With no map loaded yet, the objective always reads as in progress.
            if (DungeonManager.map == null) {
                return Objective.STATE.IN_PROGRESS;
            }

            // Example: the objective lists A and B, and the map holds A (ended), B (not ended) and
            // C. C is skipped, A passes, and B returns IN_PROGRESS.
            foreach (INodeDungeonEvent nodeDungeonEvent in DungeonManager.map.GetAllEvents()) {
                if (!objective.dungeonEvents.Contains(nodeDungeonEvent.GetDungeonEvent())) {
                    continue;
                }

                if (!nodeDungeonEvent.IsEnded) {
                    return Objective.STATE.IN_PROGRESS;
                }
            }

            // Also reached when no map node matches any listed event, so an objective whose events
            // are absent from the map counts as SUCCESS.
            return Objective.STATE.SUCCESS;
        }
    }
}
