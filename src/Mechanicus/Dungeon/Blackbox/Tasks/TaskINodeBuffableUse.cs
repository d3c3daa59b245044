/*
 * Spends one use of a buff on a node by queuing a use action, and removes the buff once no uses
 * remain.
 */
using System.Collections;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeBuffableUse : TaskINodeBuffable
    {
        private Buff buff;

        public TaskINodeBuffableUse(INodeBuffable nodeBuffable, Buff buff) : base(nodeBuffable)
        {
            this.buff = buff;
        }

        public override IEnumerator Execute()
        {
            // A buff already at zero or fewer uses queues no action.
            if (buff.nbUse <= 0)
                yield break;

            AddAction(
                new Actions.ActionINodeBuffableUse(nodeBuffable, buff));

            // nbUse is read again after the use action is queued; if it is zero or below, the buff
            // instance is removed.
            if (buff.nbUse <= 0)
                yield return Execute(
                    new TaskINodeBuffableRemove(nodeBuffable, buff, buff.instanceNumber));
        }
    }
}
