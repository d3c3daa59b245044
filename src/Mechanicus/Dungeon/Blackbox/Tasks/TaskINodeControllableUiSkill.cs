/*
 * Abstract base for skill-UI tasks on a controllable node; its Execute yields nothing, so a
 * subclass that doesn't override it ends at once.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public abstract class TaskINodeControllableUiSkill : TaskItem<INodeControllable> {
        protected TaskINodeControllableUiSkill(INodeControllable nodeControllable) : base(nodeControllable) {
        }

        public override IEnumerator Execute() {
            yield break;
        }
    }
}
