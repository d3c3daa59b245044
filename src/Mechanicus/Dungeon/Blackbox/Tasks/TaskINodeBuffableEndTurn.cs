/*
 * Closes an ordinary turn for one buffable node. Each end-of-turn trigger buff builds its task,
 * binds it to this node and buff, and runs it, stopping early once the node is dead. Afterwards
 * the buffs set to TURN decrease behaviour queue an end-turn action, and those whose turn count
 * then reads zero are removed. It follows the same steps as the full-turn task but picks the other
 * trigger interface and decrease behaviour.
 */
using System.Collections;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeBuffableEndTurn : Task
    {
        private readonly INodeBuffable nodeBuffable;

        public TaskINodeBuffableEndTurn(INodeBuffable nodeBuffable)
        {
            this.nodeBuffable = nodeBuffable;
        }

        public override IEnumerator Execute()
        {
            if (nodeBuffable == null)
                yield break;

            foreach (IBuffTriggerEndTurnNotDead buff in nodeBuffable.GetBuffs().Gets<IBuffTriggerEndTurnNotDead>())
            {
                // An earlier trigger task may have killed the node, so the remaining triggers are
                // skipped once it is dead.
                if (SearchAllConstraints.Dead(nodeBuffable))
                    break;

                ITaskBuff task = buff.GetTask();
                task.SetNodeBuffable(nodeBuffable);
                task.SetBuff(buff.GetBuff());
                yield return Execute(task);
            }

            yield return DecreaseBuffsTurn(nodeBuffable);
        }

        IEnumerator DecreaseBuffsTurn(INodeBuffable nodeBuffable)
        {
            foreach (Buff buff in nodeBuffable.GetBuffs().Gets())
            {
                // Buffs with nbTurn -1 never expire through turn counting.
                if (buff.nbTurn == -1)
                    continue;

                if (buff.decreaseBehaviour == Buff.DECREASE_BEHAVIOUR.TURN)
                    yield return DecreaseTurn(nodeBuffable, buff);
            }
        }

        IEnumerator DecreaseTurn(INodeBuffable nodeBuffable, Buff buff)
        {
            AddAction(
                new Actions.ActionINodeBuffableEndTurn(nodeBuffable, buff));

            // Only an exact zero leads to removal; a count above or below zero leaves the buff in
            // place.
            if (buff.nbTurn > 0 || buff.nbTurn < 0)
                yield break;

            yield return Execute(
                new TaskINodeBuffableRemove(
                    nodeBuffable, buff, buff.instanceNumber));
        }
    }
}
