/*
 * Attack action on the destroyable target held in the shared target action. IsFailure builds the
 * attack task once just to ask whether it can execute. Task sets the target's researcher from the
 * skill's default target info, builds the task again and runs it through the blackbox. Subclasses
 * override only GetTask to swap in skill-specific preparation.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using System.Collections;
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Blackbox;
    using global::Mechanicus.Dungeon.Blackbox.Tasks;
    using global::Mechanicus.Dungeon.Data.Skills;
    using global::Mechanicus.Dungeon.Helpers;
    using JetBrains.Annotations;

    [TaskCategory("Mechanicus/Character/Skill")]
    public class ActionSkillAttack: ActionINodeControllableSkill {
        public SharedTargetAction sharedTargetAction;

        protected override bool IsFailure() {
            if(this.sharedTargetAction == null || this.sharedTargetAction.Value == null || this.sharedTargetAction.Value.TargetDestroyableInfo == null)
                return true;

            // The task built here is only checked, then dropped; Task builds a fresh one.
            ITaskNodeSkillableSkillAttack task = this.GetTask(this.skill);
            if(task == null || task.CanExecute() == false)
                return true;

            return false;
        }

        protected override IEnumerator Task() {
            // The researcher is set before GetTask, so the task built next receives the updated
            // target info.
            this.sharedTargetAction.Value.TargetDestroyableInfo.SetResearcher(this.skill.Get<SkillBehaviourTarget>().GetDefaultInfo());
            
            ITaskNodeSkillableSkillAttack task = this.GetTask(this.skill);
            yield return BlackboxManager.Execute(task, this);
        }

        /// <summary>
        /// By default, this takes the skill's attack-execute task and attaches the shared target to
        /// it.
        /// </summary>
        protected virtual ITaskNodeSkillableSkillAttack GetTask(ISkill iSkill) {
            ITaskNodeSkillableSkillAttack task = iSkill.GetBehaviourTask().GetTaskAttackExecute();
            task.AddTargetInfo(this.sharedTargetAction.Value.TargetDestroyableInfo);
            return task;
        }
    }
};
