using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Starts filling the hold ring of the turn button; a full ring presses it. Completes at once.
    /// </summary>
    public class StepUIBtnTurnEndHoldStart : Step
    {
        public StepUIBtnTurnEndHoldStart() {}

        public override void Start()
        {
            UIManager.GetUI<UIBtnDelay>().StartHold();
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
