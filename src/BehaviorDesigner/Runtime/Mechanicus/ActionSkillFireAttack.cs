/*
 * Fire attack action that uses the checks and flow of ActionSkillAttack, with its attack task
 * built by TaskSkillCtanFireAttackPrepare.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Blackbox;
    using global::Mechanicus.Dungeon.Blackbox.Tasks;
    using global::Mechanicus.Dungeon.Data.Skills;
    using global::Mechanicus.Dungeon.Helpers;
    using JetBrains.Annotations;

    [TaskCategory("Mechanicus/Character/Skill")]
    public class ActionSkillFireAttack: ActionSkillAttack {
        protected override ITaskNodeSkillableSkillAttack GetTask(ISkill iSkill) {
            TargetDestroyableInfo targetDestroyableInfo = this.sharedTargetAction.Value.TargetDestroyableInfo;

            TaskSkillCtanFireAttackPrepare fireAttack = new TaskSkillCtanFireAttackPrepare(this.nodeSkillable, this.skill);
            // The prepare object searches first, then the shared target is selected from its
            // results. Its GetTask yields the task used by both IsFailure and Task.
            fireAttack.Search();
            fireAttack.SelectTarget(targetDestroyableInfo.GetTarget());
            
            return fireAttack.GetTask(iSkill);
        }
    }
};
