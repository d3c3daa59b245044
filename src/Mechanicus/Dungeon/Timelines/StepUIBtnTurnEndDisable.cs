using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Greys out the end-turn and delay buttons while the unit is not under control; they stay on
    /// screen. Completes at once.
    /// </summary>
    public class StepUIBtnTurnEndDisable : Step
    {
        public StepUIBtnTurnEndDisable() {}

        public override void Start()
        {
            UIManager.GetUI<UIBtnEndTurn>().GetComponent<UIStateButton>().Disable();
            UIManager.GetUI<UIBtnDelay>().GetComponent<UIStateButton>().Disable();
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
