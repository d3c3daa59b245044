using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Base of the tasks run when a reward action of a dungeon event dialog is chosen, or when
    /// the fight it followed was won. A reward that can no longer have any effect is skipped.
    /// </summary>
    public abstract class TaskEventActionReward : Task, ITaskDialogActionTrigger
    {
        /// <summary>
        /// Whether an amount reward gives or takes.
        /// </summary>
        public enum TYPE
        {
            ADD,
            SUBSTRACT
        }

        protected readonly DungeonEventDialogActionReward action;

        protected INodeDungeonEvent nodeDungeonEvent;

        /// <summary>
        /// True when the reward is paid after a won fight instead of from the dialog itself.
        /// </summary>
        protected bool isVictoryAction;

        protected TaskEventActionReward(DungeonEventDialogActionReward action)
        {
            this.action = action;
        }

        public void SetINodeDungeonEvent(INodeDungeonEvent nodeDungeonEvent)
        {
            this.nodeDungeonEvent = nodeDungeonEvent;
        }

        public void SetIsVictoryAction(bool isVictoryAction)
        {
            this.isVictoryAction = isVictoryAction;
        }

        public override IEnumerator Execute()
        {
            // The state may have changed since the dialog was shown, for example a gauge filled
            // by an earlier action of the same choice.
            if (action != null && !action.CanReward())
            {
                yield break;
            }

            yield return Reward();
        }

        /// <summary>
        /// Applies the reward and queues the steps that list it in the event dialog.
        /// </summary>
        protected abstract IEnumerator Reward();

        protected override string AddToStringInfo()
        {
            return "action: " + action + " victory: " + isVictoryAction;
        }
    }
}
