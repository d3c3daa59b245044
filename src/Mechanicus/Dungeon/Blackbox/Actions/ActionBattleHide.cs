using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Takes the interface of the battle off the screen: the control bar and the battle
    /// objectives.
    /// </summary>
    public class ActionBattleHide : Action
    {
        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            AppendStep(new StepUIControlHide());
            AppendStep(new StepUIObjectivesHideBattle());
        }
    }
}
