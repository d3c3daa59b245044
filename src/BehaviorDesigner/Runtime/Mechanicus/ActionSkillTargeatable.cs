/*
 * Runs a skill's attack-execute task on the shared destroyable target. Unlike ActionSkillAttack,
 * it never asks the task whether it can execute.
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
    public class ActionSkillTargeatable: ActionINodeControllableSkill {
        public SharedTargetAction sharedTargetAction;
        
        protected override bool IsFailure() {
            // Fails only if the shared variable, its Value or its TargetDestroyableInfo is
            // missing.
            if(this.sharedTargetAction == null || this.sharedTargetAction.Value == null || this.sharedTargetAction.Value.TargetDestroyableInfo == null)
                return true;

            return false;
        }

        protected override IEnumerator Task() {
            // The target is attached to the skill's task just before execution.
            ITaskNodeSkillableSkillAttack task = this.skill.GetBehaviourTask().GetTaskAttackExecute();
            task.AddTargetInfo(this.sharedTargetAction.Value.TargetDestroyableInfo);
            
            yield return BlackboxManager.Execute(task, this);
        }
    }
};
