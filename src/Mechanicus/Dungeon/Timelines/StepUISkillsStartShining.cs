using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Makes the buttons of the given skills shine in the skill bar, as the first tutorial fight
    /// does for the skills that can be used, and completes at once. StepUISkillsStopShining ends
    /// the shine.
    /// </summary>
    public class StepUISkillsStartShining : Step
    {
        private readonly IList<ISkill> skills;

        public StepUISkillsStartShining(IList<ISkill> skills)
        {
            this.skills = skills;
        }

        public override void Start()
        {
            UIManager.GetUI<UISkills>().StartShining(skills);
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
