using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the nodes that use skills.
    /// </summary>
    public static class SearchINodeSkillableConstraints
    {
        /// <summary>
        /// Whether the node still has its action this turn: none of its action skills has been
        /// used since its turn began.
        /// </summary>
        public static bool CanDoAction(INodeSkillable nodeSkillable)
        {
            if (nodeSkillable == null || nodeSkillable.GetSkills() == null)
            {
                return false;
            }

            foreach (ISkill skill in nodeSkillable.GetSkills().GetAllSkills())
            {
                if (skill == null || skill.GetData() == null || skill.GetData().nbUseInTurn <= 0)
                {
                    continue;
                }

                SkillBehaviourType type = skill.GetBehaviourType();
                if (type != null && type.Is(SkillBehaviourType.TYPE.ACTION))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
