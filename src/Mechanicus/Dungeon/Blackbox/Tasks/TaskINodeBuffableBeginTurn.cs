/*
 * Runs a buffable node's begin-turn buff triggers, then ticks down its turn-limited buffs.
 * Dead-node triggers run only while the node is dead, and living-node triggers only while it is
 * alive. The state is rechecked before each trigger, and the loop stops at the first failure.
 * Afterwards each buff with BEGIN_TURN decrease behaviour and nbTurn other than -1 gets an
 * end-turn action.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskINodeBuffableBeginTurn : Task
	{
		private readonly INodeBuffable nodeBuffable;

		public TaskINodeBuffableBeginTurn(INodeBuffable nodeBuffable)
		{
			this.nodeBuffable = nodeBuffable;
		}

		public override IEnumerator Execute()
		{
            if (this.nodeBuffable == null)
            {
                yield break;
            }

            foreach (var buff in this.nodeBuffable.GetBuffs().Gets<IBuffTriggerBeginTurnDead>())
            {
                // Break, not continue: once the node is no longer dead, no remaining dead-trigger
                // buff runs.
                if (SearchAllConstraints.NotDead(this.nodeBuffable))
                {
                    break;
                }

                var task = buff.GetTask();
                task.SetNodeBuffable(this.nodeBuffable);
                task.SetBuff(buff as Buff);
                yield return Execute(task);
            }

            foreach (var buff in this.nodeBuffable.GetBuffs().Gets<IBuffTriggerBeginTurnNotDead>())
            {
                if (SearchAllConstraints.Dead(this.nodeBuffable))
                {
                    break;
                }

                var task = buff.GetTask();
                task.SetNodeBuffable(this.nodeBuffable);
                task.SetBuff(buff as Buff);
                yield return Execute(task);
            }

            yield return this.DecreaseBuffsTurn(this.nodeBuffable);
        }

        private IEnumerator DecreaseBuffsTurn(INodeBuffable nodeBuffable)
        {
            foreach (var buff in nodeBuffable.GetBuffs().Gets())
            {
                // Buffs with nbTurn of -1 are never ticked here, whatever their decrease
                // behaviour.
                if (buff.nbTurn == -1)
                {
                    continue;
                }

                if (buff.decreaseBehaviour == Buff.DECREASE_BEHAVIOUR.BEGIN_TURN)
                {
                    yield return this.DecreaseTurn(nodeBuffable, buff);
                }
            }
        }

        private IEnumerator DecreaseTurn(INodeBuffable nodeBuffable, Buff buff)
        {
            this.AddAction(new ActionINodeBuffableEndTurn(nodeBuffable, buff));
            // nbTurn is read after the end-turn action is added. Only a value of exactly zero goes
            // on to remove that buff instance by its instance number.
            if (buff.nbTurn > 0 || buff.nbTurn < 0)
            {
                yield break;
            }
            yield return Execute(new TaskINodeBuffableRemove(nodeBuffable, buff, buff.instanceNumber));
        }
    }
}
