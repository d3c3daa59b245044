/*
 * Shared base for actions that run one skill of the node. OnStart looks the skill up by skillTag.
 * Once per run, OnUpdate checks that the skill exists, the node is not dead, the skill reports no
 * blocking error, and the subclass's IsFailure is false. Only then does it start the subclass's
 * Task routine. Subclasses supply only IsFailure and Task.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using System.Collections;
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Config;
    using global::Mechanicus.Dungeon.Data.Skills;
    using global::Mechanicus.Dungeon.Helpers;

    public abstract class ActionINodeControllableSkill : ActionINodeSkillable {
        /// <summary>
        /// This is null when the node has no skill for skillTag, and OnUpdate then fails.
        /// </summary>
        protected ISkill skill;

        public SkillBehaviourTag.TAG skillTag;
        /// <summary>
        /// When set, CANT_ACTION is let through as if there were no error; every other error still
        /// fails.
        /// </summary>
        public bool ignoreCantDoActionError;
        public bool ignoreAggroMelee = false;

        /// <summary>
        /// Called only after the shared checks pass, so skill is non-null here.
        /// </summary>
        protected abstract bool IsFailure();

        protected abstract IEnumerator Task();


        public override void OnStart() {
            base.OnStart();

            this.skill = this.nodeSkillable.GetSkills().Get(this.skillTag);
        }

        public override TaskStatus OnUpdate() {
            TaskStatus status = this.CheckTask();
            
            if(status != TaskStatus.Inactive)
                return status;
            
            if(this.skill == null)
                return TaskStatus.Failure;

            if(SearchAllConstraints.Dead(this.nodeSkillable))
                return TaskStatus.Failure;
            
            if(!this.CanExecuteSKill())
                return TaskStatus.Failure;

            if(this.IsFailure())
                return TaskStatus.Failure;
            
            this.ExecuteTask(this.Task());
            return TaskStatus.Running;
        }

        /// <summary>
        /// Example: CANT_ACTION with ignoreCantDoActionError true returns true. CANT_ACTION with
        /// the flag false, or any other error besides NONE, returns false.
        /// </summary>
        private bool CanExecuteSKill() {
            ActionErrorConfig.ERROR error = this.skill.GetInfo().CanExecute(this.ignoreAggroMelee);

            if(this.ignoreCantDoActionError && error == ActionErrorConfig.ERROR.CANT_ACTION)
                return true;

            if(error != ActionErrorConfig.ERROR.NONE)
                return false;

            return true;
        }
    }
};
