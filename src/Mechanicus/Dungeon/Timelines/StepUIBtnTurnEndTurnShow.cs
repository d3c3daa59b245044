using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows the turn button of the controlled unit, as a delay button when the unit can still
    /// delay its turn and as an end-turn button otherwise, and makes both buttons usable.
    /// Completes at once.
    /// </summary>
    public class StepUIBtnTurnEndTurnShow : Step
    {
        private readonly bool canDelay;

        public StepUIBtnTurnEndTurnShow(bool canDelay)
        {
            this.canDelay = canDelay;
        }

        public override void Start()
        {
            UIBtnDelay btnDelay = UIManager.GetUI<UIBtnDelay>();
            btnDelay.gameObject.SetActive(true);
            btnDelay.Refresh(canDelay);
            btnDelay.GetComponent<UIStateButton>().Enable();

            UIBtnEndTurn btnEndTurn = UIManager.GetUI<UIBtnEndTurn>();
            btnEndTurn.GetComponent<UIStateButton>().Enable();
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
