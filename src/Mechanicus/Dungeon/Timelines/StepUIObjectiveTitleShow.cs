/*
 * Timeline step that displays the name of one battle objective on the UIObjectiveStart panel for
 * the given duration. Start reads the name through GetName and hands it over with the duration,
 * and Update returns true at once, so the timeline does not wait for the display to end.
 */
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIObjectiveTitleShow : Step
    {
		private ObjectiveBattle objective;
		private readonly float duration;
		private float elapsedTime;
		
        public StepUIObjectiveTitleShow(ObjectiveBattle objective, float duration)
		{			
			this.objective = objective;
			this.duration = duration;
		}

        public override void Start()
        {
            UIManager.GetUI<UIObjectiveStart>().Display(objective.GetName(), duration);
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
