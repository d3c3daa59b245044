using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The awakening of the necrons starts the expedition at the given value (kept between 0 and
    /// the maximum), and its meter is shown.
    /// </summary>
    public class ActionAwakeInit : Action
    {
        private readonly int awakeValue;

        public ActionAwakeInit(int awakeValue)
        {
            this.awakeValue = awakeValue;
        }

        public override void ManageGameEffects()
        {
            if (DungeonManager.dungeonAwakeGauge == null)
            {
                DungeonManager.dungeonAwakeGauge = new DungeonAwakeGauge();
            }

            DungeonManager.dungeonAwakeGauge.SetAwakeValue(awakeValue);
        }

        public override void ManageSteps()
        {
            AppendStep(new StepUIDungeonAwakeShow());
        }

        public override string ToString()
        {
            return base.ToString() + " value: " + awakeValue;
        }
    }
}
