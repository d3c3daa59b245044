using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Takes a buff off a whole side: the copy the side's player holds goes, and unless the buff
    /// acts on the player only, its remove trigger runs for each unit of the side in play, taking
    /// the effect off them. A buff the player does not hold changes nothing.
    /// </summary>
    public class TaskNodePlayerBuffRemove : TaskItem<NodePlayer>
    {
        private readonly Buff buff;

        public TaskNodePlayerBuffRemove(NodePlayer nodePlayer, Buff buff) : base(nodePlayer)
        {
            this.buff = buff;
        }

        public override IEnumerator Execute()
        {
            BuffContainer buffs = item != null ? ((INodeBuffable)item).GetBuffs() : null;
            if (buffs == null || buff == null)
            {
                yield break;
            }

            // The buff given may be a unit's copy of the player's buff; the player's own copy is
            // the one removed.
            Buff held = buffs.Get(buff);
            if (held == null)
            {
                yield break;
            }

            AddAction(new ActionINodeBuffableRemove(item, held, held.instanceNumber));

            if (held is BuffPlayerOnly)
            {
                yield break;
            }

            IBuffTriggerRemove buffTriggerRemove = held as IBuffTriggerRemove;
            if (buffTriggerRemove == null)
            {
                yield break;
            }

            List<INodeBuffable> units = SearchINodeBuffableFactory.GetAllActive(item);
            foreach (INodeBuffable unit in units)
            {
                ITaskBuff task = buffTriggerRemove.GetTask();
                if (task == null)
                {
                    continue;
                }

                task.SetNodeBuffable(unit);
                task.SetBuff(held);
                yield return Execute(task);
            }
        }

        protected override string AddToStringInfo()
        {
            return "buff: " + buff;
        }
    }
}
