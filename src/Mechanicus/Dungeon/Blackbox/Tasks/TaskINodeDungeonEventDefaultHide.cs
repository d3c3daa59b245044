/*
 * Queues the UI step that hides a default event's trigger and ends at once. It is marked
 * ITaskInstant, unlike the matching show task, and waits on nothing.
 */
using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeDungeonEventDefaultHide : TaskItem<INodeDungeonEvent>, ITaskInstant
    {
        public TaskINodeDungeonEventDefaultHide(INodeDungeonEvent nodeEvent) : base(nodeEvent)
        {
        }

        public override IEnumerator Execute()
        {
            AppendStep(new StepUIDungeonEventTriggerHide(item));
            yield break;
        }
    }
 }
