/*
 * Triggers the first Heretek event in the Mechanicus data whose IsEnded is false, as a nested
 * task, or starts the Heretek battle once every listed event has ended. It waits for the timeline
 * to drain first, so any steps already queued play before the choice is made.
 */
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskDlcHeretekTriggerNextEvent : Task
    {
        private List<INodeDungeonEvent> nodeEvents = new List<INodeDungeonEvent>();

        public TaskDlcHeretekTriggerNextEvent()
        {
        }

        public override IEnumerator Execute()
        {
            yield return WaitUntilTimelineEmpty.Default;

            INodeDungeonEvent nextEvent = null;
            // The order of dlcHeretekEvents sets the order the events fire in; an empty list goes
            // straight to the battle.
            foreach (var node in DungeonManager.GetMechanicus().data.dlcHeretekEvents)
            {
                if (!node.IsEnded)
                {
                    nextEvent = node;
                    break;
                }
            }

            if (nextEvent != null)
            {
                yield return Execute(new TaskINodeDungeonEventTrigger(nextEvent));
            }
            else
            {
                yield return Execute(new TaskDlcHeretekStartBattle());
            }
        }
    }
}
