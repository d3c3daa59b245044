/*
 * Base for target tasks that act from the caster's current position. OnUpdate fails without a
 * skill; otherwise it lets the subclass fill targetActions and runs CheckTargetActions. It then
 * fails if nothing remains, or publishes the list to sharedTargetActions and succeeds.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    public abstract class GetTargetsInRange : GetTargets
    {
        protected abstract void GetTargetActions();
        public override TaskStatus OnUpdate()
        {
            if (skill == null)
            {
                return TaskStatus.Failure;
            }

            GetTargetActions();
            CheckTargetActions();
            if (targetActions.Count == 0)
            {
                return TaskStatus.Failure;
            }
            sharedTargetActions.SetValue(targetActions);
            return TaskStatus.Success;
        }
    }
}
