using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The awakening gains the modifier of an alarm level (LEVEL_0 adds it after the others); the
    /// meter shows it among its effects.
    /// </summary>
    public class ActionDungeonAwakeAddModifier : ActionItem<DungeonModifier>
    {
        private readonly AWAKE_LEVEL level;

        public ActionDungeonAwakeAddModifier(DungeonModifier modifier, AWAKE_LEVEL level = AWAKE_LEVEL.LEVEL_0) : base(modifier)
        {
            this.level = level;
        }

        public override void ManageGameEffects()
        {
            DungeonManager.AddDungeonModifier(item, level);
        }

        public override void ManageSteps()
        {
            AppendStep(new StepUIDungeonAwakeSlotsRefresh());
        }

        public override string ToString()
        {
            return base.ToString() + " level: " + level;
        }
    }
}
