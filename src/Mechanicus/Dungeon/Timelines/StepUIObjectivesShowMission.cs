/*
 * Timeline step that lists mission (dungeon) objectives on the UIObjectives panel. The sequence
 * captured at construction is passed as the same reference to ShowMissionObjectives in Start, and
 * the step finishes on its first Update.
 */
using System.Collections.Generic;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIObjectivesShowMission : Step
    {
        private IEnumerable<ObjectiveDungeon> objectives;

        public StepUIObjectivesShowMission(IEnumerable<ObjectiveDungeon> objectives)
        {
            this.objectives = objectives;
        }

        public override void Start()
        {
            UIManager.GetUI<UIObjectives>().ShowMissionObjectives(objectives);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }
    }
}
