using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Takes the interface of the exploration off the screen before a battle: the exploration
    /// control (with its canticle and initiative panels) and the awakening meter.
    /// </summary>
    public class ActionUIHide : Action
    {
        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            AppendStep(new StepUIExploControlHide());
            AppendStep(new StepUIDungeonAwakeHide());
        }
    }
}
