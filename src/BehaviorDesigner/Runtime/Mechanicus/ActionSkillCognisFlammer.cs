/*
 * Cognis flamer attack action that aims at a cone instead of a single target. GetTask feeds the
 * shared target action's cone search and cone position into TaskSkillCognisFlamerPrepare.
 * IsFailure checks for that cone search rather than for TargetDestroyableInfo.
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
    public class ActionSkillCognisFlammer: ActionSkillAttack {
        /// <summary>
        /// Overridden to skip the base step that sets the researcher on TargetDestroyableInfo,
        /// since this action relies on the cone data instead.
        /// </summary>
        protected override IEnumerator Task() {
            ITaskNodeSkillableSkillAttack task = this.GetTask(this.skill);
            yield return BlackboxManager.Execute(task, this);
        }

        protected override ITaskNodeSkillableSkillAttack GetTask(ISkill iSkill) {
            TargetAction targetAction = this.sharedTargetAction.Value;

            TaskSkillCognisFlamerPrepare cognisFlamer = new TaskSkillCognisFlamerPrepare(this.nodeSkillable, this.skill);
            cognisFlamer.SetSearch(targetAction.targetDestroyableSearchCone, targetAction.targetPositionCone);

            return cognisFlamer.GetTask(iSkill);
        }

        /// <summary>
        /// As in the base class, a task is built here only to ask CanExecute.
        /// </summary>
        protected override bool IsFailure() {
            if(this.sharedTargetAction == null || this.sharedTargetAction.Value == null || this.sharedTargetAction.Value.targetDestroyableSearchCone == null)
                return true;

            ITaskNodeSkillableSkillAttack task = this.GetTask(this.skill);
            if(task == null || task.CanExecute() == false)
                return true;

            return false;
        }
    }
};
