/*
 * Runs the praetorian jump skill toward the shared destination by executing a
 * TaskSkillPraetorianJumpExecute through the blackbox once the base class checks pass.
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
    public class ActionSkillPraetorianJump: ActionINodeControllableSkill {
        public SharedTargetAction sharedTargetAction;

        protected override bool IsFailure() {
            if(this.sharedTargetAction == null)
                return true;

            return false;
        }

        protected override IEnumerator Task() {
            // The jump receives the position of the destination's grid node, not the node itself.
            yield return BlackboxManager.Execute(new TaskSkillPraetorianJumpExecute(this.nodeSkillable, this.skill, this.sharedTargetAction.Value.Destination.node.Position), this);
        }
    }
};
