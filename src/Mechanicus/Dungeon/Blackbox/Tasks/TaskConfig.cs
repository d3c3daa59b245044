namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public static class TaskConfig
    {
        /// <summary>
        /// Groups of sub tasks that the blackbox activates and deactivates together.
        /// </summary>
        public enum SUBTASK_TYPE
        {
            UI,
            CAMERA,
            INTERACT,
            SKILL,
            NOOSPHERE
        }

        /// <summary>
        /// NONE is a normal attack chosen by its unit; the others are triggered by another action
        /// and spend no uses, points or equipment.
        /// </summary>
        public enum TASK_ATTACK_TYPE
        {
            NONE,
            SPECIAL,
            OPPORTUNITY,
            COUNTER_ATTACK
        }
    }
}
