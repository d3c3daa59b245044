/*
 * Removes one buff, or one numbered instance of it, from a node, then runs that buff's on-remove
 * task if it defines one. A null buff, or a buff the node no longer holds, ends the task with no
 * action.
 */
using System.Collections;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeBuffableRemove : TaskINodeBuffable
    {
        Buff buff;
        /// <summary>
        /// When this is null, the check and the removal action work on the buff without a specific
        /// instance.
        /// </summary>
        int? instanceNumber;

        public TaskINodeBuffableRemove(INodeBuffable nodeBuffable, Buff buff, int? instanceNumber = null)
            : base(nodeBuffable)
        {
            this.buff = buff;
            this.instanceNumber = instanceNumber;
        }

        public override IEnumerator Execute()
        {
            if (buff == null)
                yield break;

            // Guards against double removal, for example when two end-of-turn paths both reach
            // zero for the same buff.
            if (!nodeBuffable.GetBuffs().Has(buff, instanceNumber))
                yield break;

            AddAction(
                new Actions.ActionINodeBuffableRemove(nodeBuffable, buff, instanceNumber));
            // The remove trigger's task is bound to the node and the buff, and it runs after the
            // removal action has been queued.
            if (buff is IBuffTriggerRemove buffTriggerRemove)
            {
                ITaskBuff taskBuff = buffTriggerRemove.GetTask();
                taskBuff.SetNodeBuffable(nodeBuffable);
                taskBuff.SetBuff(buff);
                yield return Execute(taskBuff);
            }
        }
    }
}
