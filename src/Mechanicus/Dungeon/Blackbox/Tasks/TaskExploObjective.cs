/*
 * Generic base for exploration objective tasks. It stores a typed objective for subclasses, and
 * its default Execute finishes immediately.
 */
using System.Collections;
using Mechanicus.Data.Missions;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public abstract class TaskExploObjective<T> : Task where T : ObjectiveDungeon {
        /// <summary>
        /// Set once by the constructor and read by subclasses, for example to compare against map
        /// events.
        /// </summary>
        protected T objective;

        // ##################################################################################################################
        protected TaskExploObjective(T objective) {
            this.objective = objective;
        }

        // ##################################################################################################################
        public override IEnumerator Execute() {
            yield break;
        }
    }
}
