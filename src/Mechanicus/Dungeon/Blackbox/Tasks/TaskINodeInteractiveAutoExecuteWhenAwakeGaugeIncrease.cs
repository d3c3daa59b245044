using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// When the awakening gauge rises and wakes an interactive node, the node runs by itself (a
    /// platform comes up) as long as it can still run; with force it runs even when its
    /// constraints would keep it back.
    /// </summary>
    public class TaskINodeInteractiveAutoExecuteWhenAwakeGaugeIncrease : TaskItem<INodeInteractive>
    {
        private readonly bool force;

        public TaskINodeInteractiveAutoExecuteWhenAwakeGaugeIncrease(INodeInteractive nodeInteractive, bool force) : base(nodeInteractive)
        {
            this.force = force;
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            if (!force && !SearchINodeInteractiveConstraints.CanExecute(item))
            {
                yield break;
            }

            ITaskINodeInteractive task = GetTaskExecute(item);
            if (task == null)
            {
                yield break;
            }

            task.SetINodeInteractive(item);
            yield return Execute(task);
        }

        /// <summary>
        /// The task that runs the node, null for a node that does nothing when run.
        /// </summary>
        private static ITaskINodeInteractive GetTaskExecute(INodeInteractive nodeInteractive)
        {
            EmergePlatform platform = nodeInteractive as EmergePlatform;
            return platform != null ? platform.GetTaskActivate() : null;
        }

        protected override string AddToStringInfo()
        {
            return "force: " + force;
        }
    }
}
