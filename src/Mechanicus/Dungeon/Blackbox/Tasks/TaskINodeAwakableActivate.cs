/*
 * Records an activate action for the awakable node, then runs the node's own activation task if it
 * supplies one.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeAwakableActivate : TaskItem<INodeAwakable>
    {
        public TaskINodeAwakableActivate(INodeAwakable nodeAwakable) : base(nodeAwakable)
        {
        }

        public override IEnumerator Execute()
        {
            this.AddAction(new ActionINodeAwakableActivate(item));
            var task = item.GetTaskActivate();
            if (task == null)
            {
                yield break;
            }
            // Binding is required because the supplied task may be built without a node, as the
            // ground-trap tasks are.
            task.SetINodeAwakable(item);
            yield return Execute(task);
        }
    }
}
