using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on one skill of a unit.
    /// </summary>
    public static class SearchISkillConstraints
    {
        /// <summary>
        /// The skill is enabled on its owner and nothing stops its use now, its action and costs
        /// included.
        /// </summary>
        public static bool Usable(ISkill skill)
        {
            if (skill == null || skill.GetInfo() == null)
            {
                return false;
            }

            ISkillable skillable = skill.GetSkillable();
            if (skillable != null && skillable.GetSkills() != null && skillable.GetSkills().Contains(skill) && !skillable.GetSkills().IsEnabled(skill))
            {
                return false;
            }

            return skill.GetInfo().CanExecute() == ActionErrorConfig.ERROR.NONE;
        }
    }
}
