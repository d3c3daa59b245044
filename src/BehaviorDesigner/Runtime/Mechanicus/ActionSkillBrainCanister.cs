/*
 * Runs the brain canister skill on the shared destroyable target by executing a
 * TaskSkillOptimizationOfBattlefiedExecute through the blackbox once the base class checks pass.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using System.Collections;
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Blackbox;
    using global::Mechanicus.Dungeon.Blackbox.Tasks;
    using global::Mechanicus.Dungeon.Helpers;
    using JetBrains.Annotations;

    [TaskCategory("Mechanicus/Character/Skill")]
    public class ActionSkillBrainCanister: ActionINodeControllableSkill {
        public SharedTargetAction sharedTargetAction;

        /// <summary>
        /// Fails only when the shared variable itself is missing; its Value is not checked here.
        /// </summary>
        protected override bool IsFailure() {
            if(this.sharedTargetAction == null)
                return true;

            return false;
        }

        protected override IEnumerator Task() {
            yield return BlackboxManager.Execute(new TaskSkillOptimizationOfBattlefiedExecute(this.nodeSkillable, this.skill, this.sharedTargetAction.Value.TargetDestroyableInfo), this);
        }
    }
};
