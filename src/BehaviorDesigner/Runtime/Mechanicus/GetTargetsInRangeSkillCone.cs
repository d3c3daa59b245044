/*
 * Chooses the facing that lets a cone-shaped skill hit the most enemies and no allies. It tries 20
 * directions around the caster, each with a fresh search that excludes the caster, and counts
 * targets by whether their faction type matches the caster's. Among directions with no allies, it
 * keeps the one with the most enemies. One action is added, holding the winning search and look-at
 * point.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/InRange")]
    public class GetTargetsInRangeSkillCone : GetTargetsInRange
    {
        public bool ignoreMelee;

        protected override void GetTargetActions()
        {
            TargetDestroyableSearch maxTargetDestroyableSearch = null;
            int maxEnemyCount = 0;
            Vector3 lookAtMax = nodeSkillable.GetCenterPosition();
            // 20 steps of 18 degrees cover the full circle; index 5, for example, turns the facing
            // by 90 degrees.
            for (int index = 0; index < 20; index++)
            {
                TargetDestroyableSearch targetDestroyableSearch = new TargetDestroyableSearch(nodeSkillable,
                    skill.Get<global::Mechanicus.Dungeon.Data.Skills.SkillBehaviourTarget>().GetDefaultInfo());
                targetDestroyableSearch.AddExcludedTarget(nodeSkillable as INodeDestroyable);
                if (ignoreMelee)
                {
                    targetDestroyableSearch.SetDisableAggroMelee();
                }
                Vector3 lookAtPosition = nodeSkillable.GetCenterPosition();
                // A point one unit along +x gives a unit direction, which is then rotated about
                // the vertical axis.
                lookAtPosition.x += 1f;
                Vector3 direction = lookAtPosition - nodeSkillable.GetCenterPosition();
                direction = Quaternion.Euler(0, 18 * index, 0) * direction;
                lookAtPosition = direction + nodeSkillable.GetCenterPosition();
                targetDestroyableSearch.SetLookAt(lookAtPosition);
                targetDestroyableSearch.SearchTarget();
                int allyCount = 0;
                int enemyCount = 0;
                foreach (TargetDestroyableInfo destroyableInfo in targetDestroyableSearch.GetTargets())
                {
                    if (nodeSkillable.GetPlayer().Faction.type == destroyableInfo.GetTarget().GetPlayer().Faction.type)
                    {
                        allyCount += 1;
                    }
                    else
                    {
                        enemyCount += 1;
                    }
                }

                if (allyCount > 0)
                {
                    continue;
                }
                // The strict > keeps the first direction on a tie. Because the best count starts
                // at 0, a direction with no enemies never wins.
                if (enemyCount > maxEnemyCount)
                {
                    maxEnemyCount = enemyCount;
                    maxTargetDestroyableSearch = targetDestroyableSearch;
                    lookAtMax = lookAtPosition;
                }
            }
            if (maxTargetDestroyableSearch == null)
            {
                return;
            }
            targetActions.Add(new TargetAction(skill, maxTargetDestroyableSearch, lookAtMax));
        }
    }
}
