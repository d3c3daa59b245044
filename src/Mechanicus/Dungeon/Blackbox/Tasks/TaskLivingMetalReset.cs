using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Once the necron lord that raised it is dead, every block of living metal of the room sinks
    /// back to its initial height, all together; the task ends when they are down.
    /// </summary>
    public class TaskLivingMetalReset : Task
    {
        private const float DURATION = 1f;

        public TaskLivingMetalReset()
        {
        }

        public override IEnumerator Execute()
        {
            List<LivingMetal> livingMetals = Search.LivingMetals.GetAll();
            bool moved = false;
            foreach (LivingMetal livingMetal in livingMetals)
            {
                if (livingMetal == null || livingMetal.data == null)
                {
                    continue;
                }

                if (Mathf.Approximately(livingMetal.data.height, livingMetal.initialHeight))
                {
                    continue;
                }

                // The blocks sink side by side rather than one after the other.
                AddAction(new ActionLivingMetalRaiseTo(livingMetal, livingMetal.initialHeight, DURATION, null).SetInstant());
                moved = true;
            }

            if (!moved)
            {
                yield break;
            }

            AppendStep(new StepWait(DURATION));
            yield return WaitUntilTimelineEmpty.Default;
        }
    }
}
