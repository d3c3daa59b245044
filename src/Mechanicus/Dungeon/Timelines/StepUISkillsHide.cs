using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Hides the skill bar, fading it out over the given time (at once by default). The step
    /// itself completes at once.
    /// </summary>
    public class StepUISkillsHide : Step
    {
        private readonly float fade;

        public StepUISkillsHide(float fade = 0f)
        {
            this.fade = fade;
        }

        public override void Start()
        {
            UIManager.GetUI<UISkills>().Hide(fade);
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
