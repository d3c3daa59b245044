using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// One turn of a held buff runs out: its turns left go down by one (a buff without a count,
    /// nbTurn -1, keeps it). Removing the buff once none is left is up to the task.
    /// </summary>
    public class ActionINodeBuffableEndTurn : ActionItem<INodeBuffable>
    {
        private readonly Buff buff;

        public ActionINodeBuffableEndTurn(INodeBuffable nodeBuffable, Buff buff) : base(nodeBuffable)
        {
            this.buff = buff;
        }

        public override void ManageGameEffects()
        {
            if (buff == null)
            {
                return;
            }

            buff.DecreaseNbTurn();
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
