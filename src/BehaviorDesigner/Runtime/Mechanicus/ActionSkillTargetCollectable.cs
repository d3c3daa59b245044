/*
 * Runs a skill on a collectable target. The skill's execute task must implement
 * ITaskNodeSkillableSkillTargetCollectable, and the shared TargetCollectableInfo is added to it
 * before it runs through the blackbox.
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
    public class ActionSkillTargetCollectable: ActionINodeControllableSkill {
        public SharedTargetAction sharedTargetAction;
        
        protected override bool IsFailure() {
            if(this.sharedTargetAction == null)
                return true;

            // The as cast yields null when the execute task lacks the collectable interface. That
            // fails the action before Task repeats the same cast and uses the result.
            ITaskNodeSkillableSkillTargetCollectable task = this.skill.GetBehaviourTask().GetTaskExecute() as ITaskNodeSkillableSkillTargetCollectable;
            if(task == null)
                return true;

            return false;
        }

        protected override IEnumerator Task() {
            ITaskNodeSkillableSkillTargetCollectable task = this.skill.GetBehaviourTask().GetTaskExecute() as ITaskNodeSkillableSkillTargetCollectable;
            task.AddTargetInfo(this.sharedTargetAction.Value.TargetCollectableInfo);
            
            yield return BlackboxManager.Execute(task, this);
        }
    }
};
