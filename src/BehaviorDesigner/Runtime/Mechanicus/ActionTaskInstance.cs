/*
 * Wraps a given IEnumerator as a Task whose Execute yields that enumerator, so an existing routine
 * can run wherever a Task is expected.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using System.Collections;
    using global::Mechanicus.Dungeon;
    using JetBrains.Annotations;

    public class ActionTaskInstance: Task {
        private IEnumerator task;
        
        public ActionTaskInstance([NotNull] IEnumerator task) {
            this.task = task;
        }

        public override IEnumerator Execute() {
            yield return task;
        }
    }
};
