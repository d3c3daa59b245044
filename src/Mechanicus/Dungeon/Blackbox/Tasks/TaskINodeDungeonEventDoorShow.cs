/*
 * Queues the room-tile step that shows a door event's trigger. It finishes in the same frame,
 * without waiting for the step to play.
 */
using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeDungeonEventDoorShow : TaskItem<INodeDungeonEventDoor>
    {
        private float scale;

        public TaskINodeDungeonEventDoorShow(INodeDungeonEventDoor nodeEvent, float scale) : base(nodeEvent)
        {
            this.scale = scale;
        }

        public override IEnumerator Execute()
        {
            AppendStep(new StepRoomTileEventTriggerShow(item));
            yield break;
        }
    }
}
