using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Stops the shine of the skill buttons started by StepUISkillsStartShining, and completes at once.
    /// </summary>
    public class StepUISkillsStopShining : Step
    {
        public StepUISkillsStopShining() {}

        public override void Start()
        {
            UIManager.GetUI<UISkills>().StopShining();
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
