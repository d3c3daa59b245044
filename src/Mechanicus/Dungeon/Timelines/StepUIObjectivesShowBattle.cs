/*
 * Timeline step that lists battle objectives on the UIObjectives panel. The sequence captured at
 * construction is passed as the same reference to ShowBattleObjectives in Start, and the step
 * finishes on its first Update.
 */
using System.Collections.Generic;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIObjectivesShowBattle : Step
    {
        private IEnumerable<ObjectiveBattle> objectives;

        public StepUIObjectivesShowBattle(IEnumerable<ObjectiveBattle> objectives)
        {
            this.objectives = objectives;
        }

        public override void Start()
        {
            UIManager.GetUI<UIObjectives>().ShowBattleObjectives(objectives);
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
