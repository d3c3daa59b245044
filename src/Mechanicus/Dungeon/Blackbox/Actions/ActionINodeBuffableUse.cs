using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A held buff that is spent by use is used once: its uses left go down by one. Removing the
    /// buff once none is left is up to the task.
    /// </summary>
    public class ActionINodeBuffableUse : ActionItem<INodeBuffable>
    {
        private readonly Buff buff;

        public ActionINodeBuffableUse(INodeBuffable nodeBuffable, Buff buff) : base(nodeBuffable)
        {
            this.buff = buff;
        }

        public override void ManageGameEffects()
        {
            if (buff == null)
            {
                return;
            }

            buff.DecreaseNbUse();
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            AppendStep(new StepINodeBuffableRefresh(item));
        }

        public override string ToString()
        {
            return base.ToString() + " buff: " + buff;
        }
    }
}
