/*
 * Melee action that runs its own target search. GetTask searches with the skill's default target
 * info, facing the shared target's center and leaving out the attacker. It then adds every found
 * target to a TaskSkillLordSzaregonMeleeExecute. The checks and execution come from
 * ActionSkillAttack.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Blackbox;
    using global::Mechanicus.Dungeon.Blackbox.Tasks;
    using global::Mechanicus.Dungeon.Data.Skills;
    using global::Mechanicus.Dungeon.Helpers;
    using global::Mechanicus.Dungeon.Entities;
    using JetBrains.Annotations;

    [TaskCategory("Mechanicus/Character/Skill")]
    public class ActionSkillLordSzaregonMelee: ActionSkillAttack {
        protected override ITaskNodeSkillableSkillAttack GetTask(ISkill iSkill) {
            TargetDestroyableInfo targetDestroyableInfo = this.sharedTargetAction.Value.TargetDestroyableInfo;

            TargetDestroyableSearch search = new TargetDestroyableSearch(this.nodeSkillable, this.skill.Get<SkillBehaviourTarget>().GetDefaultInfo());
            search.SetLookAt(targetDestroyableInfo.GetTarget().GetCenterPosition());
            // The attacker is excluded so the search does not return it as one of its own targets.
            search.AddExcludedTarget(this.nodeSkillable as INodeDestroyable);
            search.SearchTarget(true);

            TaskSkillLordSzaregonMeleeExecute melee = new TaskSkillLordSzaregonMeleeExecute(this.nodeSkillable, this.skill);
            melee.SetSearch(search);
            // Each found target is added through the ITaskNodeSkillableSkillTargetDestroyable
            // interface, after the search itself was handed to the task.
            foreach(TargetDestroyableInfo target in search.GetTargets())
                ((ITaskNodeSkillableSkillTargetDestroyable)melee).AddTargetInfo(target);

            return melee;
        }
    }
};
