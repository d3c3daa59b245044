using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Gives a buff to a node. The node keeps its own copy of the buff (see BuffContainer.Add),
    /// and the attribute modifiers of that copy are added to the node's attributes. generatedBuff
    /// is the copy, set as soon as the action is added. A singleton buff replaces the copies the
    /// node already holds, which take their modifiers away with them.
    /// </summary>
    public class ActionINodeBuffableAdd : ActionItem<INodeBuffable>
    {
        private readonly Buff buff;

        private readonly List<Buff> replacedBuffs = new List<Buff>();

        public Buff generatedBuff;

        public ActionINodeBuffableAdd(INodeBuffable nodeBuffable, Buff buff) : base(nodeBuffable)
        {
            this.buff = buff;
        }

        public override void ManageGameEffects()
        {
            if (item == null || buff == null || item.GetBuffs() == null)
            {
                return;
            }

            BuffContainer buffs = item.GetBuffs();
            if (buffs.IsSingleton(buff))
            {
                replacedBuffs.AddRange(buffs.Gets(buff));
                foreach (Buff replacedBuff in replacedBuffs)
                {
                    if (item.GetAttributes() != null)
                    {
                        item.GetAttributes().RemoveModifiers(replacedBuff.GetModifiers());
                    }
                }
            }

            generatedBuff = buffs.Add(buff);
            if (generatedBuff != null)
            {
                Apply(new GameEffectIAttributableAddModifiers(item, generatedBuff.GetModifiers()));
            }
        }

        /// <summary>
        /// The buff icons follow the node's model; a node without one (a player) shows none.
        /// </summary>
        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            foreach (Buff replacedBuff in replacedBuffs)
            {
                AppendStep(new StepINodeBuffableRemove(item, replacedBuff));
            }

            if (generatedBuff != null)
            {
                AppendStep(new StepINodeBuffableAdd(item, generatedBuff));
            }
        }

        public override string ToString()
        {
            return base.ToString() + " buff: " + buff;
        }
    }
}
