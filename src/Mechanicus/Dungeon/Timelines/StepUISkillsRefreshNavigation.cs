using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Rebuilds the gamepad navigation between the skill buttons, and completes at once.
    /// </summary>
    public class StepUISkillsRefreshNavigation : Step
    {
        public StepUISkillsRefreshNavigation() {}

        public override void Start()
        {
            UIManager.GetUI<UISkills>().RefreshNavigation();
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
