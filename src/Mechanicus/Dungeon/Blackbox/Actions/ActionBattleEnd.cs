using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// End of the fighting, whatever the outcome: no unit keeps a spent action into a later
    /// battle, the control bar no longer takes orders and the battle objectives show their final
    /// state.
    /// </summary>
    public class ActionBattleEnd : Action
    {
        public override void ManageGameEffects()
        {
            ActionINodeControllableActionDo.ResetAll();
        }

        public override void ManageSteps()
        {
            AppendStep(new StepUIControlDisable());
            AppendStep(new StepUIObjectivesRefreshBattle());
        }
    }
}
