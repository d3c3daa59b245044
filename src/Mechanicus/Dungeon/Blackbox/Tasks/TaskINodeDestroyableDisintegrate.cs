using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// The body of a dead node leaves the board for good: the node's own disintegration task runs
    /// first when it has one, then its disintegration action takes it out of play, and a unit
    /// loses its place in the turn order.
    /// </summary>
    public class TaskINodeDestroyableDisintegrate : TaskItem<INodeDestroyable>
    {
        /// <summary>
        /// The player node credited with the kill, null when nobody killed it.
        /// </summary>
        private readonly INodePlayer killer;

        public TaskINodeDestroyableDisintegrate(INodeDestroyable nodeDestroyable, INodePlayer killer) : base(nodeDestroyable)
        {
            this.killer = killer;
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            ITaskINodeDestroyable task = item.GetTaskDisintegrated();
            if (task != null)
            {
                task.SetINodeDestroyable(item);
                yield return Execute(task);
            }

            ActionINodeDestroyableDisintegrate action = item.GetActionDisintegrate();
            if (action != null)
            {
                AddAction(action);
            }

            INodeControllable nodeControllable = item as INodeControllable;
            if (nodeControllable != null && item.CanDespawn() && BattleManager.TurnManager != null)
            {
                BattleManager.TurnManager.Remove(nodeControllable);
                AppendStep(new StepUITurnEntitiesRefresh());
            }
        }

        protected override string AddToStringInfo()
        {
            return "killer: " + killer;
        }
    }
}
