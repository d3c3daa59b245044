/*
 * Turns each search entry that has a path into one TargetAction per target the skill reaches from
 * that entry's destination while facing its LookAt square. A single TargetDestroyableSearch is
 * reused for all entries, re-aimed and re-originated before each SearchTarget call. Targets are
 * kept only when their faction is hostile to the faction of the unit returned by
 * DungeonManager.GetXenarite, not to the caster's.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Targets/WithMove")]
    public class GetTargetsInRangeWithMoveSkillSolarAtomiser : GetTargetsInRangeWithMoveSkill
    {
        protected override void GetTargetActions () {
            TargetDestroyableSearch targetDestroyableSearch = new TargetDestroyableSearch (nodeSkillable, skill.Get<global::Mechanicus.Dungeon.Data.Skills.SkillBehaviourTarget> ().GetDefaultInfo ());
            foreach (SearchInfo searchInfo in searchInfos) {
                if (searchInfo.path == null)
                    continue;
                targetDestroyableSearch.SetLookAt (searchInfo.LookAt.node.Position);
                targetDestroyableSearch.SetOrigin (searchInfo.destination.node);
                targetDestroyableSearch.SearchTarget (false);
                foreach (TargetDestroyableInfo targetDestroyableInfo in targetDestroyableSearch.GetTargets ()) {
                    if (targetDestroyableInfo.GetTarget ().GetPlayer ().Faction.Compare (DungeonManager.GetXenarite ().GetPlayer ().Faction) != Faction.RELATION_TYPE.HOSTILE)
                        continue;
                    TargetAction targetAction = new TargetAction (skill, targetDestroyableInfo);
                    targetAction.AddMove (searchInfo.path, searchInfo.destination);
                    targetActions.Add (targetAction);
                }
            }
        }
    }
}
