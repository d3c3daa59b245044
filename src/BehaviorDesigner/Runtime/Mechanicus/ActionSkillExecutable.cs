/*
 * Runs a skill that takes no target. Once the base class checks pass, it executes the skill's own
 * execute task through the blackbox.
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
    public class ActionSkillExecutable: ActionINodeControllableSkill {
        public ActionSkillExecutable() : base() {}

        /// <summary>
        /// There is no extra condition here; the base checks on skill, death and skill errors
        /// decide failure.
        /// </summary>
        protected override bool IsFailure() {
            return false;
        }

        protected override IEnumerator Task() {
            ITaskNodeSkillable task = this.skill.GetBehaviourTask().GetTaskExecute();
            yield return BlackboxManager.Execute(task, this);
        }
    }
};
