/*
 * Behavior tree action that gives the skill-owning node a movement buff. OnStart casts the
 * inherited nodeSkillable to INodeBuffable. On its first pass, OnUpdate starts a routine that
 * builds the buff and hands it to the blackbox as an add task. Later ticks report Running until
 * that routine and the timeline finish, then Success.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using System.Collections;
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Blackbox;
    using global::Mechanicus.Dungeon.Blackbox.Tasks;
    using global::Mechanicus.Dungeon.Data.Attributes;
    using global::Mechanicus.Dungeon.Data.Buffs;
    using global::Mechanicus.Dungeon.Entities;
    using JetBrains.Annotations;

    [TaskCategory("Mechanicus/Character/Buff")]
    public class ActionBuffAddMovement: ActionINodeSkillable {
        private INodeBuffable nodeBuffable;

        public override void OnStart() {
            base.OnStart();

            // If the node does not implement INodeBuffable, the cast leaves nodeBuffable null, and
            // OnUpdate turns that into Failure.
            if(this.nodeSkillable != null)
                this.nodeBuffable = this.nodeSkillable as INodeBuffable;
        }

        public override TaskStatus OnUpdate() {
            TaskStatus status = this.CheckTask();
            
            if(status != TaskStatus.Inactive)
                return status;
            
            if(this.nodeBuffable == null)
                return TaskStatus.Failure;

            this.ExecuteTask(this.Task());
            return TaskStatus.Running;
        }

        private IEnumerator Task() {
            BuffMovement buff = new BuffMovement();
            buff.SetGuid(System.Guid.NewGuid());
            // The buff counts down at the end of each turn, starting from nbTurn 1.
            buff.decreaseBehaviour = Buff.DECREASE_BEHAVIOUR.END_TURN;
            buff.nbTurn = 1;

            // The max movement range modifier is created with 0, then given the value 2 and the
            // MULTIPLY type, so it scales the attribute by 2 instead of adding to it.
            AttributeMovementRangeMax attr = Attribute.CreateDefault<AttributeMovementRangeMax>(System.Guid.NewGuid(), 0);
            attr.SetValue(2);
            attr.SetType(Attribute.TYPE.MULTIPLY);
            buff.AddModifier(attr);

            TaskINodeBuffableAdd task = new TaskINodeBuffableAdd(this.nodeBuffable, buff);

            yield return BlackboxManager.Execute(task, this);
        }
    }
};
