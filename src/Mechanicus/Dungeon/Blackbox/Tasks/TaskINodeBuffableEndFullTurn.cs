/*
 * Closes a full turn for one buffable node in two phases. First, each buff with an
 * end-of-full-turn trigger runs its own task, bound to this node and buff, and the loop stops as
 * soon as the node counts as dead. Then every buff set to FULL_TURN decrease behaviour, except
 * those with nbTurn -1, queues an end-turn action, and a buff whose count then reads zero is
 * removed.
 */
using System.Collections;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeBuffableEndFullTurn : Task
    {
        private readonly INodeBuffable nodeBuffable;

        public TaskINodeBuffableEndFullTurn(INodeBuffable nodeBuffable)
        {
            this.nodeBuffable = nodeBuffable;
        }

        public override IEnumerator Execute()
        {
            if (nodeBuffable == null)
                yield break;

            foreach (IBuffTriggerEndFullTurnNotDead buff in nodeBuffable.GetBuffs().Gets<IBuffTriggerEndFullTurnNotDead>())
            {
                // Death is checked before each trigger, because an earlier trigger task may have
                // killed the node, and the remaining triggers are skipped.
                if (SearchAllConstraints.Dead(nodeBuffable))
                    break;

                ITaskBuff task = buff.GetTask();
                task.SetNodeBuffable(nodeBuffable);
                task.SetBuff(buff.GetBuff());
                yield return Execute(task);
            }

            // Turn counts drop only after every trigger has run, so triggers still see the buffs
            // from before the decrease.
            yield return DecreaseBuffsTurn(nodeBuffable);
        }

        IEnumerator DecreaseBuffsTurn(INodeBuffable nodeBuffable)
        {
            foreach (Buff buff in nodeBuffable.GetBuffs().Gets())
            {
                if (buff.nbTurn == -1)
                    continue;

                if (buff.decreaseBehaviour == Buff.DECREASE_BEHAVIOUR.FULL_TURN)
                    yield return DecreaseTurn(nodeBuffable, buff);
            }
        }

        IEnumerator DecreaseTurn(INodeBuffable nodeBuffable, Buff buff)
        {
            AddAction(
                new Actions.ActionINodeBuffableEndTurn(nodeBuffable, buff));

            // Any nonzero count, positive or negative, keeps the buff; only a count of exactly
            // zero removes it.
            if (buff.nbTurn > 0 || buff.nbTurn < 0)
                yield break;

            yield return Execute(
                new TaskINodeBuffableRemove(
                    nodeBuffable, buff, buff.instanceNumber));
        }
    }
}
