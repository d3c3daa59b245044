/*
 * Queues the exploration step that shows the current mission's translated title together with its
 * number in the story. The number is the count of missions already done plus one, so with 3 done
 * it shows 4. The task only appends the step, so the title appears when the timeline reaches it.
 */
using Mechanicus.Data.Missions;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskExploShowMissionTitle : Task
    {
        public TaskExploShowMissionTitle()
        {

        }

        public override IEnumerator Execute()
        {
            Mission mission = DungeonManager.mission;
            
            string missionTitle      = I2LocalizationManager.TranslateAndFormat(mission.missionName);
            AppendStep(new Mechanicus.Dungeon.Timelines.StepExplorationShowMission(missionTitle, SaveManager.Get().dataArk.story.GetMissionsDone().Count + 1));

            yield break;

        }
    }
}
