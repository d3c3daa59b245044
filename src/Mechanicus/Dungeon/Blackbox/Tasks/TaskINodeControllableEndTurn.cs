/*
 * Ends a controllable node's turn. It waits for the timeline to empty, adds the node's turn-end
 * action, then runs the battle task that finishes the acting entity's turn.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using Rewired;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskINodeControllableEndTurn : TaskItem<INodeControllable> {
        public TaskINodeControllableEndTurn(INodeControllable nodeControllable) : base(nodeControllable) {
        }

        public override IEnumerator Execute() {
            // The turn-end action is added only after everything already on the timeline has
            // played out.
            yield return WaitUntilTimelineEmpty.Default;

            AddAction(new ActionINodeControllableTurnEnd(item));

            yield return Execute(new TaskBattleTurnEntityExecuteEnd());
        }
    }
}
