/*
 * Finds the skill's targets from the caster's position and keeps only those whose faction is
 * hostile to the faction of the player returned by DungeonManager.GetXenarite(). Each kept target
 * becomes an action with the skill.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/InRange")]
    public class GetTargetsInRangeSkillSolarAtomiser : GetTargetsInRange
    {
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
                // Compare runs on the target's faction with the GetXenarite player's faction as
                // argument, and any relation other than HOSTILE drops the target.
                if (destroyableInfo.GetTarget().GetPlayer().Faction.Compare(DungeonManager.GetXenarite().GetPlayer().Faction) != Faction.RELATION_TYPE.HOSTILE)
                {
                    continue;
                }
                targetActions.Add(new TargetAction(skill, destroyableInfo));
            }
        }
    }
}
