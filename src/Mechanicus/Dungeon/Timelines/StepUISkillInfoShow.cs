using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Opens the skill info panel on the given skill, and completes at once. Showing the skill
    /// already displayed only refreshes the panel.
    /// </summary>
    public class StepUISkillInfoShow : Step
    {
        private readonly ISkill skill;

        public StepUISkillInfoShow(ISkill skill)
        {
            this.skill = skill;
        }

        public override void Start()
        {
            UIManager.GetUI<UISkillInfoContainer>().ShowFull(skill);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " skill: " + skill;
        }
    }
}
