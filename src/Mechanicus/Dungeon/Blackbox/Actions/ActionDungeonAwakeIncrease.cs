using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The awakening of the necrons rises by nb points (up to its maximum), and its meter fills.
    /// </summary>
    public class ActionDungeonAwakeIncrease : Action
    {
        private readonly int nb;

        public ActionDungeonAwakeIncrease(int nb)
        {
            this.nb = nb;
        }

        public override void ManageGameEffects()
        {
            if (DungeonManager.dungeonAwakeGauge == null)
            {
                DungeonManager.dungeonAwakeGauge = new DungeonAwakeGauge();
            }

            DungeonManager.dungeonAwakeGauge.IncreaseAwakeValue(nb);
        }

        public override void ManageSteps()
        {
            AppendStep(new StepUIDungeonAwakeSlotsRefresh());
        }

        public override string ToString()
        {
            return base.ToString() + " nb: " + nb;
        }
    }
}
