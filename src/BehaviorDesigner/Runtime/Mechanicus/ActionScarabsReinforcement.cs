/*
 * Action that adds scarab traps for a scarab node at the trap target held in the shared target
 * action, running the add as a blackbox task. OnUpdate starts the routine once, then follows its
 * progress through CheckTask until it reports Success.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using System.Collections;
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Blackbox;
    using global::Mechanicus.Dungeon.Blackbox.Tasks;
    using global::Mechanicus.Dungeon.Data.Skills;
    using global::Mechanicus.Dungeon.Entities;
    using global::Mechanicus.Dungeon.Helpers;
    using JetBrains.Annotations;

    [TaskCategory("Mechanicus/Character/Scarabs")]
    public class ActionScarabsReinforcement: ActionINodeSkillable {
        public SharedTargetAction sharedTargetAction;

        public override TaskStatus OnUpdate() {
            TaskStatus status = this.CheckTask();
            
            if(status != TaskStatus.Inactive)
                return status;

            
            if(this.sharedTargetAction == null)
                return TaskStatus.Failure;

            
            this.ExecuteTask(this.Task());
            return TaskStatus.Running;
        }

        private IEnumerator Task() {
            // The skill owner is used as a NodeScarabs for both the trap task and the count below.
            NodeScarabs scarabs = this.nodeSkillable as NodeScarabs;
            

            // The count passed is 4 minus the scarabs already present. For example, with 1 scarab
            // present, the task receives 3.
            TaskNodeScarabAddScarabTrap task = new TaskNodeScarabAddScarabTrap(scarabs, this.sharedTargetAction.Value.TargetNodeScarabsTrapInfo.GetTarget(), 4 - scarabs.GetScarabsCount());
            yield return BlackboxManager.Execute(task, this);
            yield break;
        }
    }
};
