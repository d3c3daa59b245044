using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Takes a buff off a node, with the attribute modifiers its copy gave. With an instance
    /// number only that copy goes; without one, the oldest copy equal to the buff, as
    /// BuffContainer.Remove does. A buff the node does not hold changes nothing.
    /// </summary>
    public class ActionINodeBuffableRemove : ActionItem<INodeBuffable>
    {
        private readonly Buff buff;
        private readonly int? instanceNumber;

        private Buff removedBuff;

        public ActionINodeBuffableRemove(INodeBuffable nodeBuffable, Buff buff, int? instanceNumber = null) : base(nodeBuffable)
        {
            this.buff = buff;
            this.instanceNumber = instanceNumber;
        }

        public override void ManageGameEffects()
        {
            if (item == null || buff == null || item.GetBuffs() == null)
            {
                return;
            }

            removedBuff = FindHeldBuff(item.GetBuffs());
            if (removedBuff == null)
            {
                return;
            }

            item.GetBuffs().Remove(buff, instanceNumber);
            if (item.GetAttributes() != null)
            {
                item.GetAttributes().RemoveModifiers(removedBuff.GetModifiers());
            }
        }

        public override void ManageSteps()
        {
            if (removedBuff == null || item.Get() == null)
            {
                return;
            }

            AppendStep(new StepINodeBuffableRemove(item, removedBuff));
        }

        /// <summary>
        /// The copy BuffContainer.Remove takes away: with an instance number the newest entry that
        /// is this buff with that number, otherwise the oldest entry equal to the buff.
        /// </summary>
        private Buff FindHeldBuff(BuffContainer buffs)
        {
            Buff found = null;
            // Gets yields the newest buff first.
            foreach (Buff held in new List<Buff>(buffs.Gets()))
            {
                if (held != buff)
                {
                    continue;
                }

                if (instanceNumber.HasValue)
                {
                    if (held.instanceNumber == instanceNumber.Value)
                    {
                        return held;
                    }

                    continue;
                }

                found = held;
            }

            return found;
        }

        public override string ToString()
        {
            return base.ToString() + " buff: " + buff + " instance: " + instanceNumber;
        }
    }
}
