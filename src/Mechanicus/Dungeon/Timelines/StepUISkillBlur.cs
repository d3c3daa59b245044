using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Removes the focus from the skill button that has it, and completes at once.
    /// </summary>
    public class StepUISkillBlur : Step
    {
        public StepUISkillBlur() {}

        public override void Start()
        {
            UIManager.GetUI<UISkills>().Blur();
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
