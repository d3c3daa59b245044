namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Attack execute task. Special, opportunity and counter attacks spend no uses, points or
    /// equipment.
    /// </summary>
    public interface ITaskNodeSkillableSkillAttack : ITaskNodeSkillableSkillTargetDestroyable, ITaskNodeSkillableExecute
    {
        void SetAttackType(TaskConfig.TASK_ATTACK_TYPE value);

        TaskConfig.TASK_ATTACK_TYPE GetAttackType();

        /// <summary>
        /// False when the attack has nothing it could hit.
        /// </summary>
        bool CanExecute();
    }
}
