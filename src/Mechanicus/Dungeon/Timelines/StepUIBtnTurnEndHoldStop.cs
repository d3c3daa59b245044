using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Stops the hold on the turn button before the ring is full, so nothing is pressed. Completes at once.
    /// </summary>
    public class StepUIBtnTurnEndHoldStop : Step
    {
        public StepUIBtnTurnEndHoldStop() {}

        public override void Start()
        {
            UIManager.GetUI<UIBtnDelay>().StopHold();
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
