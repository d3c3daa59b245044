using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Runs, one after the other, the interactive nodes that run by themselves when the squad
    /// enters their room (platforms coming up with it); a node that can no longer run by then is
    /// skipped.
    /// </summary>
    public class TaskINodeInteractiveAutoExecuteWhenEnterRoomTriggerAll : Task
    {
        private readonly List<INodeInteractive> nodeInteractives;

        public TaskINodeInteractiveAutoExecuteWhenEnterRoomTriggerAll(List<INodeInteractive> nodeInteractives)
        {
            this.nodeInteractives = nodeInteractives != null ? new List<INodeInteractive>(nodeInteractives) : new List<INodeInteractive>();
        }

        public override IEnumerator Execute()
        {
            foreach (INodeInteractive nodeInteractive in nodeInteractives)
            {
                // Checked again here: an earlier one may have changed what can run.
                if (!SearchINodeInteractiveConstraints.CanAutoExecuteWhenEnterRoom(nodeInteractive))
                {
                    continue;
                }

                ITaskINodeInteractive task = GetTaskExecute(nodeInteractive);
                if (task == null)
                {
                    continue;
                }

                task.SetINodeInteractive(nodeInteractive);
                yield return Execute(task);
            }
        }

        private static ITaskINodeInteractive GetTaskExecute(INodeInteractive nodeInteractive)
        {
            EmergePlatform platform = nodeInteractive as EmergePlatform;
            return platform != null ? platform.GetTaskActivate() : null;
        }

        protected override string AddToStringInfo()
        {
            return "count: " + nodeInteractives.Count;
        }
    }
}
