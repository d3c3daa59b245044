/*
 * Tesla carbine attack action that uses the checks and flow of ActionSkillAttack, with its attack
 * task built by TaskSkillTeslaCarbinePrepare.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Blackbox;
    using global::Mechanicus.Dungeon.Blackbox.Tasks;
    using global::Mechanicus.Dungeon.Data.Skills;
    using global::Mechanicus.Dungeon.Helpers;
    using JetBrains.Annotations;

    [TaskCategory("Mechanicus/Character/Skill")]
    public class ActionSkillTeslaCarbine: ActionSkillAttack {
        protected override ITaskNodeSkillableSkillAttack GetTask(ISkill iSkill) {
            TargetDestroyableInfo targetDestroyableInfo = this.sharedTargetAction.Value.TargetDestroyableInfo;

            TaskSkillTeslaCarbinePrepare tesla = new TaskSkillTeslaCarbinePrepare(this.nodeSkillable, this.skill);
            // The search runs before the shared target is selected. The resulting attack task
            // serves both the CanExecute check and the real execution.
            tesla.Search();
            tesla.SelectTarget(targetDestroyableInfo.GetTarget());
            
            return tesla.GetTask(iSkill);
        }
    }
};
