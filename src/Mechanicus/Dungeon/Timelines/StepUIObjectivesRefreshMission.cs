/*
 * Timeline step that calls RefreshMissionObjectives on the UIObjectives panel when it starts, and
 * reports itself finished on its first Update.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIObjectivesRefreshMission : Step
    {
        public StepUIObjectivesRefreshMission() {}

        public override void Start()
        {
            UIManager.GetUI<UIObjectives>().RefreshMissionObjectives();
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
