/*
 * Lowers the awakening of the expedition as an action: the game effect acts at once on the gauge
 * DungeonManager shares, and the step later refreshes the meter on the timeline.
 */
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The awakening of the necrons drops by nb points (never below 0), and its meter drains.
    /// </summary>
    public class ActionDungeonAwakeDecrease : Action
    {
        private readonly int nb;

        public ActionDungeonAwakeDecrease(int nb)
        {
            this.nb = nb;
        }

        public override void ManageGameEffects()
        {
            // The gauge is created on first use, as the other awakening actions do, so a decrease
            // run before ActionAwakeInit still has a gauge to act on.
            if (DungeonManager.dungeonAwakeGauge == null)
            {
                DungeonManager.dungeonAwakeGauge = new DungeonAwakeGauge();
            }

            DungeonManager.dungeonAwakeGauge.DecreaseAwakeValue(nb);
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
