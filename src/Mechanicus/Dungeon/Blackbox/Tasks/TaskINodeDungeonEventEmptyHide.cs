/*
 * Hide task for events that need no visual change. Execute ends immediately, appending no step and
 * adding no action.
 */
using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeDungeonEventEmptyHide : TaskItem<INodeDungeonEvent>
    {
        public TaskINodeDungeonEventEmptyHide(INodeDungeonEvent nodeEvent) : base(nodeEvent)
        {
        }

        public override IEnumerator Execute()
        {
            yield break;
        }
    }
 }
