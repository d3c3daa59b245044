using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Stops the no-more-action pulse of the turn button, and completes at once.
    /// </summary>
    public class StepUIBtnTurnEndTurnStopNoMoreAction : Step
    {
        public StepUIBtnTurnEndTurnStopNoMoreAction() {}

        public override void Start()
        {
            UIManager.GetUI<UIBtnDelay>().StopNoMoreAction();
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }
    }
}
