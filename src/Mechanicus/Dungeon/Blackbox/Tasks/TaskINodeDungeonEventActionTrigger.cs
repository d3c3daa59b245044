using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Runs the actions of an event one after the other, in the order given: those of the choice
    /// the player made, those an event without dialog runs at once, or those that follow a won
    /// fight. Each action runs its own trigger task, bound to the event and told whether it pays
    /// a victory. With expandFactories, a reward factory is replaced by the rewards it makes; with
    /// showPanel, the event panel is opened (with no reward listed yet) first, for an event that
    /// has no dialog to open it.
    /// </summary>
    public class TaskINodeDungeonEventActionTrigger : TaskItem<INodeDungeonEvent>
    {
        private readonly List<DungeonEventDialogAction> actions;

        private readonly bool expandFactories;

        private readonly bool showPanel;

        private bool isFightVictoryAction;

        public TaskINodeDungeonEventActionTrigger(INodeDungeonEvent nodeEvent, IEnumerable<DungeonEventDialogAction> actions, bool expandFactories, bool showPanel = false) : base(nodeEvent)
        {
            this.actions = actions != null ? new List<DungeonEventDialogAction>(actions) : new List<DungeonEventDialogAction>();
            this.expandFactories = expandFactories;
            this.showPanel = showPanel;
        }

        /// <summary>
        /// The actions pay what a won fight gives.
        /// </summary>
        public TaskINodeDungeonEventActionTrigger SetIsFightVictoryAction()
        {
            isFightVictoryAction = true;
            return this;
        }

        public override IEnumerator Execute()
        {
            if (showPanel && item != null)
            {
                AppendStep(new StepUIDungeonEventShow(item, false));
                AppendStep(new StepUIDungeonEventDialogCleanReward());
            }

            IEnumerable<DungeonEventDialogAction> toRun = expandFactories ? DungeonEventDialogAction.GetActions(actions) : actions;

            // Copied first: expanding a factory rolls its rewards once.
            foreach (DungeonEventDialogAction action in new List<DungeonEventDialogAction>(toRun))
            {
                if (action == null)
                {
                    continue;
                }

                ITaskDialogActionTrigger task = action.GetTaskTrigger();
                if (task == null)
                {
                    continue;
                }

                task.SetINodeDungeonEvent(item);
                task.SetIsVictoryAction(isFightVictoryAction);
                yield return Execute(task);
            }
        }

        protected override string AddToStringInfo()
        {
            return "actions: " + actions.Count + " victory: " + isFightVictoryAction;
        }
    }
}
