using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Puts an interactive node that just came into play in line with its state: on while it is
    /// active, off otherwise.
    /// </summary>
    public class TaskINodeInteractiveInitialize : TaskItem<INodeInteractive>, ITaskInstant
    {
        public TaskINodeInteractiveInitialize(INodeInteractive nodeInteractive) : base(nodeInteractive)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            if (SearchINodeInteractiveConstraints.IsActive(item))
            {
                yield return Execute(new TaskINodeInteractiveEnable(item));
            }
            else
            {
                yield return Execute(new TaskINodeInteractiveDisable(item));
            }
        }
    }
}
