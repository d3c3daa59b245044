using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    /// <summary>
    /// Base of the tasks that pick one of the target actions found earlier. The subclass sets
    /// targetActionSelected in ChooseTarget; the pick is stored in sharedTargetActionSelected,
    /// and the task fails when there is nothing to choose from or nothing was chosen.
    /// </summary>
    [TaskCategory("Mechanicus")]
    public abstract class SelectTarget : ConditionalINodeSkillable
    {
        public SharedListTargetAction sharedTargetActions;
        public SharedTargetAction sharedTargetActionSelected;
        protected TargetAction targetActionSelected;

        protected abstract void ChooseTarget();

        public override TaskStatus OnUpdate()
        {
            targetActionSelected = null;
            if (sharedTargetActions != null && sharedTargetActions.Value != null && sharedTargetActions.Value.Count > 0)
            {
                ChooseTarget();
            }

            // A failed pick also clears the shared choice, so the skill actions after it fail
            // instead of using an older target.
            if (sharedTargetActionSelected != null)
            {
                sharedTargetActionSelected.Value = targetActionSelected;
            }
            if (targetActionSelected == null)
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }
    }
}
