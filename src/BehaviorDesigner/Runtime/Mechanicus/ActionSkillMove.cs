/*
 * Moves the skill owner along the path in the shared target action by running a move task, with
 * force use set, through the blackbox after the base class checks pass.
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
    public class ActionSkillMove: ActionINodeControllableSkill {
        public SharedTargetAction sharedTargetAction;

        protected override bool IsFailure() {
            if(this.sharedTargetAction == null)
                return true;

            // A path that ends on the grid node the owner already stands on is treated as failure.
            if(this.sharedTargetAction.Value.Path.GetLast() == this.nodeSkillable.GridNode)
                return true;

            return false;
        }

        protected override IEnumerator Task() {
            yield return BlackboxManager.Execute(
                new TaskINodeSkillableSkillMoveExecute(this.nodeSkillable, this.sharedTargetAction.Value.Path).SetForceUse(true),
                this
            );
        }
    }
};
