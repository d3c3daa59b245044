using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// Tree node that teaches one skill; one point unlocks it.
    /// </summary>
    public class SkillTreeNodeSkill : SkillTreeNode
    {
        [SerializeField]
        [AssetsOnly]
        private Skill skill;

        /// <summary>
        /// Points the node can take; the skill is learnt from the first one.
        /// </summary>
        [SerializeField]
        private int maxPoint = 1;

        public Skill GetSkillRef()
        {
            return skill;
        }

        /// <summary>
        /// A new instance of the skill owned by skillable, e.g. to show it in a tooltip with the
        /// owner's values.
        /// </summary>
        public ISkill GetSkillInstance(ISkillable skillable)
        {
            ISkill instance = new SkillInstance(skill, true);
            instance.Initialize(entity: skillable);
            return instance;
        }

        /// <summary>
        /// Only an unlocked node below its maximum takes a point.
        /// </summary>
        public bool CanAddPoint()
        {
            return unlocked && GetData() != null && GetSpentPoint() < maxPoint;
        }

        /// <summary>
        /// Spends a point when CanAddPoint allows it; the branch then refreshes its unlocks.
        /// </summary>
        public void AddPoint()
        {
            if (!CanAddPoint())
            {
                return;
            }

            AddPointSpent();
        }
    }
}
