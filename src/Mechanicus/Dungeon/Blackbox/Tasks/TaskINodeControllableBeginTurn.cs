/*
 * Turn-start task for a controllable node whose Execute yields nothing, so running it ends at once
 * without adding any action or step.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskINodeControllableBeginTurn : TaskItem<INodeControllable> {
        public TaskINodeControllableBeginTurn(INodeControllable nodeControllable) : base(nodeControllable) {
        }

        public override IEnumerator Execute() {
            yield break;
        }
    }
}
