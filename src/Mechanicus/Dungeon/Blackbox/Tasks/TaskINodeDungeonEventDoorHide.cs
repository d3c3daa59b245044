/*
 * Queues the room-tile step that hides a door event's trigger and ends at once. It is marked
 * ITaskInstant, unlike the matching door show task.
 */
using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeDungeonEventDoorHide : TaskItem<INodeDungeonEventDoor>, ITaskInstant
    {
        public TaskINodeDungeonEventDoorHide(INodeDungeonEventDoor nodeEvent) : base(nodeEvent)
        {
        }

        public override IEnumerator Execute()
        {
            AppendStep(new StepRoomTileEventTriggerHide(item));
            yield break;
        }
    }
}
