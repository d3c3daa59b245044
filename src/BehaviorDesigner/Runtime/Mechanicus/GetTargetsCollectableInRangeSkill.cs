/*
 * Lists the tactical-point collectables the caster's skill can reach from where it stands, one
 * action per target found. Only a caster that is an INodeHacker can search; any other caster adds
 * no actions.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/InRange")]
    public class GetTargetsCollectableInRangeSkill : GetTargetsInRange
    {
        protected override void GetTargetActions()
        {
            INodeHacker nodeHacker = nodeSkillable as INodeHacker;
            if (nodeHacker == null)
            {
                return;
            }
            // The search uses the default target info of the skill's SkillBehaviourTarget
            // behaviour.
            TargetTacticalPointCollectableSearch targetDestroyableSearch = new TargetTacticalPointCollectableSearch(nodeHacker,
                skill.Get<global::Mechanicus.Dungeon.Data.Skills.SkillBehaviourTarget>().GetDefaultInfo());
            targetDestroyableSearch.SearchTarget();
            foreach (TargetTacticalPointCollectableInfo destroyableInfo in targetDestroyableSearch.GetTargets())
            {
                targetActions.Add(new TargetAction(skill, destroyableInfo));
            }
        }
    }
}
