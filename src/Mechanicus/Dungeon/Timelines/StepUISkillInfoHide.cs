using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Closes the skill info panel, and completes at once.
    /// </summary>
    public class StepUISkillInfoHide : Step
    {
        public StepUISkillInfoHide() {}

        public override void Start()
        {
            UIManager.GetUI<UISkillInfoContainer>().Hide();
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
