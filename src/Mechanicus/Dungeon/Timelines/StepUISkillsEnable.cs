using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Makes the skill bar usable again, and completes at once.
    /// </summary>
    public class StepUISkillsEnable : Step
    {
        public StepUISkillsEnable() {}

        public override void Start()
        {
            UIManager.GetUI<UISkills>().Enable();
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
