using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Refreshes the skill buttons from the state of the displayed unit (costs, cooldowns, uses left), and completes at once.
    /// </summary>
    public class StepUISkillsRefreshSkills : Step
    {
        public StepUISkillsRefreshSkills() {}

        public override void Start()
        {
            UIManager.GetUI<UISkills>().RefreshSkills();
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
