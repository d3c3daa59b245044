/*
 * Runs the curatio claw skill on the shared destroyable target by executing a
 * TaskSkillHealingClawExecute through the blackbox after the base class checks pass.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using System.Collections;
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Blackbox;
    using global::Mechanicus.Dungeon.Blackbox.Tasks;
    using global::Mechanicus.Dungeon.Helpers;
    using JetBrains.Annotations;

    [TaskCategory("Mechanicus/Character/Skill")]
    public class ActionSkillCuratioClaw: ActionINodeControllableSkill {
        public SharedTargetAction sharedTargetAction;

        /// <summary>
        /// Only a missing shared variable fails here; the target itself is read later, in Task.
        /// </summary>
        protected override bool IsFailure() {
            if(this.sharedTargetAction == null)
                return true;

            return false;
        }

        protected override IEnumerator Task() {
            yield return BlackboxManager.Execute(new TaskSkillHealingClawExecute(this.nodeSkillable, this.skill, this.sharedTargetAction.Value.TargetDestroyableInfo), this);
        }
    }
};
