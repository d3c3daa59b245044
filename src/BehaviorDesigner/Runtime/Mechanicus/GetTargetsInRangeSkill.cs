/*
 * Finds every target the skill can hit from the caster's current position and wraps each in an
 * action with that skill.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/InRange")]
    public class GetTargetsInRangeSkill : GetTargetsInRange
    {
        /// <summary>
        /// When true, the search gets SetDisableAggroMelee before SearchTarget runs.
        /// </summary>
        public bool ignoreMelee;

        protected override void GetTargetActions()
        {
            TargetDestroyableSearch targetDestroyableSearch = new TargetDestroyableSearch(nodeSkillable,
                skill.Get<global::Mechanicus.Dungeon.Data.Skills.SkillBehaviourTarget>().GetDefaultInfo());
            if (ignoreMelee)
            {
                targetDestroyableSearch.SetDisableAggroMelee();
            }
            targetDestroyableSearch.SearchTarget();
            foreach (TargetDestroyableInfo destroyableInfo in targetDestroyableSearch.GetTargets())
            {
                targetActions.Add(new TargetAction(skill, destroyableInfo));
            }
        }
    }
}
