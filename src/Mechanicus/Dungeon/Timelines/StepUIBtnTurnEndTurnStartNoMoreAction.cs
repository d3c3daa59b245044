using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Tells the turn button the unit has nothing left to do, so it starts pulsing after a while. Completes at once.
    /// </summary>
    public class StepUIBtnTurnEndTurnStartNoMoreAction : Step
    {
        public StepUIBtnTurnEndTurnStartNoMoreAction() {}

        public override void Start()
        {
            UIManager.GetUI<UIBtnDelay>().StartNoMoreAction();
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
