/*
 * Succeeds when the target of the shared selected action is among the targets the skill reaches
 * from the unit's current square, with no move. OnUpdate fills targetActions from the skill's
 * default target search. It fails when nothing is found, and otherwise compares each found target
 * with the selected action's target by reference.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/HasTarget")]
    public class HasTargetInRange : HasTarget
    {
        public override TaskStatus OnUpdate () {
            GetTargetActions ();
            // Fails before sharedTargetActionSelected is read when nothing is in range.
            if (targetActions.Count == 0)
                return TaskStatus.Failure;
            foreach (TargetAction targetAction in targetActions) {
                if (targetAction.TargetDestroyableInfo.GetTarget () == sharedTargetActionSelected.Value.TargetDestroyableInfo.GetTarget ()) {
                    return TaskStatus.Success;
                }
            }
            return TaskStatus.Failure;
        }
        void GetTargetActions () {
            TargetDestroyableSearch targetDestroyableSearch = new TargetDestroyableSearch (nodeSkillable, skill.Get<global::Mechanicus.Dungeon.Data.Skills.SkillBehaviourTarget> ().GetDefaultInfo ());
            targetDestroyableSearch.SearchTarget (false);
            foreach (TargetDestroyableInfo targetDestroyableInfo in targetDestroyableSearch.GetTargets ()) {
                targetActions.Add (new TargetAction (skill, targetDestroyableInfo));
            }
        }
    }
}
