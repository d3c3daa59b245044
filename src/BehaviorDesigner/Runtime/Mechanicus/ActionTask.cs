/*
 * Base for behavior tree actions that run a coroutine. ExecuteTask marks the action as started and
 * runs the routine through BlackboxManager, and CheckTask turns the two flags into a status.
 * Subclasses call CheckTask first in OnUpdate and start work only when it returns Inactive.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using System.Collections;
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Blackbox;
    using global::Mechanicus.Dungeon.Blackbox.Tasks;
    using JetBrains.Annotations;

    [TaskCategory("Mechanicus")]
    public abstract class ActionTask : BehaviorDesigner.Runtime.Tasks.Action {
        protected bool taskStarted;
        protected bool taskCompleted;

        public override void OnStart() {
            base.OnStart();

            // Reset on every start, so a rerun of the node launches a fresh routine instead of
            // reporting the previous result.
            this.taskStarted = false;
        }

        protected TaskStatus CheckTask() {
            if(taskStarted == false)
                return TaskStatus.Inactive;

            if(this.taskCompleted)
                return TaskStatus.Success;
            else
                return TaskStatus.Running;
        }

        protected void ExecuteTask(IEnumerator task) {
            this.taskStarted = true;
            BlackboxManager.StartBlackboxRoutine(this.Execute(task));
        }

        /// <summary>
        /// Completion waits for the routine and then for WaitUntilTimelineEmpty, so Success comes
        /// only after the queued timeline work ends.
        /// </summary>
        private IEnumerator Execute(IEnumerator task) {
            this.taskCompleted = false;
            
            
            yield return task;

            yield return WaitUntilTimelineEmpty.Default;

            this.taskCompleted = true;
            yield break;
        }
    }
};
