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
        /// The skill is enabled on its owner and nothing stops its use now, costs aside.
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

            return skill.GetInfo().CanUse() == ActionErrorConfig.ERROR.NONE;
        }

        /// <summary>
        /// Usable, and its costs can be paid now.
        /// </summary>
        public static bool Executable(ISkill skill)
        {
            return Usable(skill) && skill.GetInfo().CanExecute() == ActionErrorConfig.ERROR.NONE;
        }
    }
}
