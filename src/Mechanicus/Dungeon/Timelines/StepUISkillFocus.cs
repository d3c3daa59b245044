using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Marks the button of the skill being prepared as focused in the skill bar, and completes at
    /// once. StepUISkillBlur removes the focus.
    /// </summary>
    public class StepUISkillFocus : Step
    {
        private readonly ISkill skill;

        public StepUISkillFocus(ISkill skill)
        {
            this.skill = skill;
        }

        public override void Start()
        {
            UIManager.GetUI<UISkills>().Focus(skill);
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
