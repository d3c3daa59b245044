using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Makes the skill bar unusable while the unit is not under control, and completes at once.
    /// </summary>
    public class StepUISkillsDisable : Step
    {
        public StepUISkillsDisable() {}

        public override void Start()
        {
            UIManager.GetUI<UISkills>().Disable();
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
