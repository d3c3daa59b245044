using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Hides an event of the map: its own hide task takes its trigger away, then its object is
    /// hidden. An event with no object (a simple event) only runs its hide task.
    /// </summary>
    public class TaskINodeDungeonEventHide : TaskItem<INodeDungeonEvent>, ITaskInstant
    {
        public TaskINodeDungeonEventHide(INodeDungeonEvent nodeEvent) : base(nodeEvent)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            Task taskHide = item.GetTaskHide();
            if (taskHide != null)
            {
                yield return Execute(taskHide);
            }

            if (item.GetGameObject() != null)
            {
                AppendStep(new StepGameObjectHide(item.GetGameObject()));
            }
        }
    }
}
